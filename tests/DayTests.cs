/*
 * Checks the end of the day, which begins when the exit trigger is tapped. The tests check that
 * the day counter and its event advance, that daily flags and the food fill reset, the per-kind
 * care counters and the day in the save file. A second test empties both pens and checks that new
 * animals arrive, one per day, in free pens of allowed kinds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DayTests {
	private readonly string m_Save = Example.TempDir();
	private static AnimalBox Dog { get { return Example.pens[AnimalType.Dog]; } }
	private static AnimalBox Cat { get { return Example.pens[AnimalType.Cat]; } }
	private static GameObject Exit { get { return Game.dayCycle.endDayTrigger.gameObject; } }

	[Fact]
	public void TappingTheExitEndsTheDay() {
		int told = 0;
		Example.Load(m_Save);
		// The handler is attached between Load and the first frames, before play starts.
		Game.dayCycle.onDayUpdated += d => told = d;
		Host.Run(2);
		Example.Tap(Exit);
		Assert.Equal(1, Game.dayCycle.day);
		Player.FinishTutorial();

		Animal dog = Dog.animal, cat = Cat.animal;
		// Overnight, health at the checked value rises to healed, while one below it stays
		// unchanged.
		dog.props.properties.health = Properties.healthChecked;
		cat.props.properties.health = Properties.healthChecked - 1;
		// Dropping food on the food target counts the dog once as cared for.
		Dog.GetTargetByType(AnimalTargetType.Food).OnItemDroppedOnBox(Dog.animalDefinition.FindItemOfTargetType(AnimalTargetType.Food));
		dog.props.GotWaterToday = dog.props.GotCleanedToday = dog.props.GotCheckedToday = true;
		Assert.Equal(1, Example.factory.animalsCaredFor[AnimalType.Dog]);

		Example.Tap(Exit);
		Assert.Equal(2, Game.dayCycle.day);
		Assert.Equal(2, told);
		Assert.Equal(Properties.healthHealed, dog.props.properties.health);
		Assert.Equal(Properties.healthChecked - 1, cat.props.properties.health);
		Assert.False(dog.props.GotFoodToday);
		Assert.Equal(0, Dog.GetTargetByType(AnimalTargetType.Food).fill);
		Assert.Empty(Example.factory.animalsCaredFor);
		Assert.Equal(1, Example.factory.animalsNotCaredFor[AnimalType.Dog]);
		Assert.Contains("\"day\":2", File.ReadAllText(Path.Combine(m_Save, "savegame.json")));

		Game.StopPlaying();
		Assert.False(Game.dayCycle.gameObject.activeSelf || Exit.activeSelf);
		Game.StartPlaying(false);
		Assert.True(Game.dayCycle.gameObject.activeSelf && Exit.activeSelf);
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void NewAnimalsArriveInFreePensOfAllowedKinds() {
		Player.Play(m_Save);
		AnimalFactory factory = Example.factory;

		// With one new animal per day and both pens emptied, the first night fills only the dog
		// pen and the second only the cat pen, while the rabbit pen stays free.
		factory.maxNewAnimalsPerDay = 1;
		factory.RemoveAnimal(Cat.animal.props.id);
		factory.RemoveAnimal(Dog.animal.props.id);
		Example.Tap(Exit);
		Animal dog = Assert.Single(factory.animals);
		Assert.Same(Dog, dog.GetBox());
		Assert.True(dog.props.isNewGuest);

		Example.Tap(Exit);
		Assert.Equal(2, factory.animals.Count);
		Assert.False(dog.props.isNewGuest);
		Assert.True(Cat.animal.props.isNewGuest);
		Assert.True(Example.pens[AnimalType.Rabbit].IsFree());
	}
}
