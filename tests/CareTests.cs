/*
 * Checks caring for pen animals on the host stubs: items dropped from inventory slots fill a pen's
 * food, drink and clean targets. Special food dropped on a still animal goes to the animal itself.
 * The dirt bucket from cleaning goes into the bin by the shelf. Tapping the pen board counts an
 * animal as cared for. Every test starts on its own temporary save, since xUnit builds a new
 * instance per test, and enters the dog's pen through StartInDogPen before dropping anything.
 */
using System.Linq;
using GameServices;
using UnityEngine;
using Xunit;

public class CareTests {
	private readonly string m_Save = Example.TempDir();

	/// <summary>A fresh start with the tutorial done, then into the dog's pen.</summary>
	private static AnimalBox StartInDogPen(string save) {
		Player.Play(save);
		Player.Enter(Example.pens[AnimalType.Dog].gameObject);
		return Example.pens[AnimalType.Dog];
	}

	/// <summary>
	/// Reads the inventory's slots field by name through Example.Get, so a test can see what a drop
	/// left in a slot; an index past the array throws.
	/// </summary>
	private static Item Slot(int slot) {
		return Example.Get<Item[]>(Example.inventory, "slots")[slot];
	}

	[Fact]
	public void ItemsDroppedOnTheSelectedPenFillTheirTargetsAndTheAnimalUsesThem() {
		AnimalBox pen = StartInDogPen(m_Save);
		Animal dog = pen.animal;
		// With weight set to 9 here, the properties string after the three drops reads weight=10,
		// one higher.
		dog.props.properties.weight = 9;
		Vector3 spot = pen.transform.position + Vector3.up * 1.5f;

		Player.Drop(1, spot);
		Player.Drop(0, spot);
		Player.Drop(2, spot);
		Assert.True(new[] { AnimalTargetType.Food, AnimalTargetType.Drink, AnimalTargetType.Clean }.All(t => pen.GetTargetByType(t).fill == 1));
		Assert.True(dog.props.GotFoodToday && dog.props.GotWaterToday && dog.props.GotCleanedToday);
		Assert.Equal("[weight=10 furcare=3 activity=6 attitude=5 health=3]", dog.props.properties.ToString());

		// A drop 3 units left of the cat's pen changes nothing for the dog: weight stays 10, slot
		// 1 still holds the dog's first item, and no ItemOnNoTarget sound plays.
		Player.Drop(1, Example.pens[AnimalType.Cat].transform.position + new Vector3(-3f, 0f, 0f));
		Assert.Equal(10, dog.props.properties.weight);
		Assert.Same(pen.animalDefinition.items[0], Slot(1).definition);
		Assert.False(Player.Playing(ESound.ItemOnNoTarget));
		// Slot 5 dropped on the pen plays ItemOnNoTarget and still holds the dirt bucket
		// definition afterwards.
		Player.Drop(5, spot);
		Assert.True(Player.Playing(ESound.ItemOnNoTarget));
		Assert.Same(Inventory.dirtBucketDefinition, Slot(5).definition);
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void SpecialFoodIsTakenOnTheAnimalStandingStillOtherItemsGoToThePen() {
		AnimalBox pen = StartInDogPen(m_Save);
		Animal dog = pen.animal;
		// RunUntil must report true, so the dog's follower has reached its target before the
		// special food is dropped on it.
		Assert.True(Example.RunUntil(() => dog.GetFollower().IsAtTarget()));

		Player.Drop(3, dog.transform.position);
		Assert.Same(pen.GetTargetByType(AnimalTargetType.SpecialFood), dog.GetFollower().target);
		Assert.True(dog.props.gotSpecialFoodToday && dog.props.properties.attitude == 6);

		// A second special food after one Host.Step leaves attitude at 6.
		Host.Step();
		Player.Drop(3, dog.transform.position);
		Assert.Equal(6, dog.props.properties.attitude);

		// An ordinary food item dropped on the animal fills the pen's food target instead.
		Player.Drop(1, dog.transform.position);
		Assert.Equal(1, pen.GetTargetByType(AnimalTargetType.Food).fill);
		Assert.True(dog.props.GotFoodToday);
	}

	[Fact]
	public void TheDirtBucketGoesIntoTheBin() {
		AnimalBox pen = StartInDogPen(m_Save);
		Player.Drop(2, pen.transform.position + Vector3.up * 1.5f);
		Assert.True(Inventory.IsDirtBucketInInventory());
		// After btnLeave the save data records the dirt bucket as held in the inventory.
		Example.inventory.OnButton(Example.inventory.btnLeave);
		Assert.True(SaveData.currentData.dirtBucketInInventory);

		Player.Enter(Example.objects["Shelf"]);
		Vector3 bin = Example.objects["Shelf"].transform.position;
		// The bin refuses a water bucket: Cancel plays and slot 0 keeps it.
		Player.Drop(0, bin);
		Assert.True(Player.Playing(ESound.Cancel));
		Assert.Same(Inventory.waterBucketDefinition, Slot(0).definition);

		// Counting wasteToBin reports before the drop makes the check independent of earlier
		// reports; the drop must add exactly one.
		int reported = GameService.reportedProgress.Count(p => p.achievementId == "wasteToBin");
		Player.Drop(5, bin);
		Assert.False(Inventory.IsDirtBucketInInventory());
		Assert.Equal(1, SaveData.currentData.achievementData.numPutWasteToBin);
		Assert.Equal(reported + 1, GameService.reportedProgress.Count(p => p.achievementId == "wasteToBin"));
	}

	[Fact]
	public void AnAnimalWithWaterFoodCheckAndCleaningCountsAsCaredForOnce() {
		AnimalBox pen = StartInDogPen(m_Save);
		AnimalFactory factory = Example.factory;
		Assert.Equal(1, factory.animalsNotCaredFor[AnimalType.Dog]);
		Vector3 spot = pen.transform.position + Vector3.up * 1.5f;
		Player.Drop(0, spot);
		Player.Drop(1, spot);
		Player.Drop(2, spot);
		// Water, food and cleaning alone do not yet count the dog; the count changes only when the
		// pen board is tapped.
		Assert.False(factory.animalsCaredFor.ContainsKey(AnimalType.Dog));

		Example.Tap(pen.board.gameObject);
		Assert.Equal((0, 1), (factory.animalsNotCaredFor[AnimalType.Dog], factory.animalsCaredFor[AnimalType.Dog]));
		// Going back and tapping the board again leaves the counts at 0 and 1, so the dog is
		// counted once.
		Example.Back();
		Example.Tap(pen.board.gameObject);
		Assert.Equal((0, 1), (factory.animalsNotCaredFor[AnimalType.Dog], factory.animalsCaredFor[AnimalType.Dog]));
	}
}
