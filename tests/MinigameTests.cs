/*
 * Checks two kinds of minigame. Stroking and brushing start from the pen and run on drags over the
 * animal until a progress bar fills. The outdoor ball game starts when the play item is dropped in
 * the outdoor area. Before each drag the tests wait for the camera to reach its target, since the
 * animal's screen point depends on where the camera is. A finished game raises the animal's
 * properties, sets its daily flag and reports achievement progress, and the animal goes back to
 * following a pen target.
 */
using System.Linq;
using GameServices;
using UnityEngine;
using Xunit;

public class MinigameTests {
	private readonly string m_Save = Example.TempDir();

	/// <summary>Strokes onto the animal from afar: each drag's last move ends over it.</summary>
	private static void Stroke(Animal animal, int times) {
		// Worked out once, so every drag in the loop ends on the same screen point.
		Vector2 at = Example.ScreenPoint(animal.transform.position);
		for(int i = 0; i < times; i++) {
			// Each drag starts 400 pixels off on both axes and takes two moves.
			Example.Drag(at + new Vector2(400f, 400f), at, 2);
		}
	}

	/// <summary>
	/// Speed of the idle clip, which stroking raises and which later falls again.
	/// </summary>
	private static float AnimSpeed(Animal animal) {
		return animal.GetComponent<Animation>()["idle"].speed;
	}

	[Fact]
	public void StrokingByHandAndBrushingFollowTheFingerOverTheAnimal() {
		Example.Start(m_Save);
		// During the tutorial's first quest the stroke button starts no game.
		Example.Tap(Example.pens[AnimalType.Dog].gameObject);
		Assert.Equal(0, SaveData.currentData.tutorialQuestId);
		Example.inventory.OnButton(Example.inventory.btnStroke);
		Assert.Equal(MinigameType.none, MinigameManager.activeMinigame);

		Player.FinishTutorial();
		AnimalBox pen = Example.pens[AnimalType.Dog];
		Animal dog = pen.animal;
		Assert.True(Example.RunUntil(() => Example.inventory.btnStroke.gameObject.activeSelf && CamControl.IsAtTarget()));
		Assert.True(Example.inventory.btnBrush.gameObject.activeSelf);
		Properties p = dog.props.properties;
		(int activity, int attitude, int furcare) before = (p.activity, p.attitude, p.furcare);

		Example.inventory.OnButton(Example.inventory.btnStroke);
		Assert.Equal(MinigameType.Stroke, MinigameManager.activeMinigame);
		Assert.Equal(UIStateID.stroke, UISystem.currentState.id);
		AnimalAction action = Example.objects["AnimalAction"].GetComponent<AnimalAction>();
		Assert.True(action.progress.gameObject.activeSelf);
		Assert.Same(action.handIcon, action.icon.sprite);
		Assert.True(Example.RunUntil(() => CamControl.IsAtTarget()));
		Assert.Equal(pen.camTargetStroke.transform.position, Example.camera.transform.position);

		Vector2 at = Example.ScreenPoint(dog.transform.position);
		// A drag that starts and ends away from the animal adds no progress.
		Example.Drag(at + new Vector2(300f, 300f), at + new Vector2(500f, 500f), 2);
		Assert.Equal(0f, action.progress.value);
		Stroke(dog, 3);
		// Three strokes give about 0.24, about 0.08 each, so ten more strokes take the bar past 1.
		Assert.Equal(0.24f, action.progress.value, 2);
		Assert.True(AnimSpeed(dog) > 1f);
		// After 20 frames without strokes the idle speed sinks to 0.3.
		Host.Run(20);
		Assert.Equal(0.3f, AnimSpeed(dog), 3);

		Stroke(dog, 10);
		Assert.Equal(MinigameType.none, MinigameManager.activeMinigame);
		Assert.True(dog.props.gotStrokedToday);
		// Stroking adds 1 activity and 2 attitude and records a stroke distance of at least 4.
		Assert.Equal((before.activity + 1, before.attitude + 2), (dog.props.properties.activity, dog.props.properties.attitude));
		Assert.True(SaveData.currentData.achievementData.totalStrokeDistance >= 4f);
		Assert.Contains(GameService.reportedProgress, r => r.achievementId == "StrokeMeter" && r.steps >= 4f);
		Assert.Equal(UIStateID.box, UISystem.currentState.id);
		Assert.False(action.progress.gameObject.activeSelf);
		Assert.Equal(1f, AnimSpeed(dog));
		Assert.Same(pen.GetTargetByType(AnimalTargetType.Pose), dog.GetFollower().target);
		Assert.True(Example.RunUntil(() => CamControl.IsAtTarget()));
		Assert.Equal(pen.camTargetEnter.transform.position, Example.camera.transform.position);

		// Brushing runs the same game with the brush icon; 13 strokes finish it and add 3 fur
		// care.
		Example.inventory.OnButton(Example.inventory.btnBrush);
		Assert.Same(Example.objects["StrokeGame"].GetComponent<StrokeMinigame>().brushIcon, action.icon.sprite);
		Assert.True(Example.RunUntil(() => CamControl.IsAtTarget()));
		Stroke(dog, 13);
		Assert.Equal(MinigameType.none, MinigameManager.activeMinigame);
		Assert.True(dog.props.gotBrushedToday);
		Assert.Equal(before.furcare + 3, dog.props.properties.furcare);

		Example.inventory.OnButton(Example.inventory.btnStroke);
		Assert.Equal(MinigameType.Stroke, MinigameManager.activeMinigame);
		// Leave cancels the running game and clears the active one.
		Example.inventory.OnButton(Example.inventory.btnLeave);
		Assert.Equal(MinigameType.none, MinigameManager.activeMinigame);
		Assert.Null(MinigameManager.GetActiveGame());
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void ABallDroppedOutdoorsIsFetchedByTheClosestAnimal() {
		Example.Start(m_Save);
		Player.FinishTutorial();
		AnimalBox pen = Example.pens[AnimalType.Dog];
		Animal dog = pen.animal;
		Example.Tap(pen.GetComponentInChildren<Door>().gameObject);
		Assert.True(pen.IsDoorOpen());

		GameObject area = Example.objects["OutdoorArea"];
		Player.Enter(area);
		Assert.Equal(UIStateID.play, UISystem.currentState.id);
		// The inventory's slots field: the play item sits in the first slot and the slots between
		// the first and the last are empty.
		Item[] slots = Example.Get<Item[]>(Example.inventory, "slots");
		Assert.Same(pen.animalDefinition.FindItemOfTargetType(AnimalTargetType.Play), slots[0].definition);
		Assert.True(slots.Take(Inventory.numSlots - 1).Skip(1).All(s => s == null));

		Vector3 drop = area.transform.position + new Vector3(-2f, 0f, 0f);
		// The first drop starts the outdoor game, and a second drop while it runs keeps the same
		// game object.
		Player.Drop(0, drop);
		Assert.Equal(MinigameType.PlayOutdoor, MinigameManager.activeMinigame);
		Vector3 point = SceneInput.hitInfo.point;
		GameObject game = MinigameManager.GetActiveGame();
		Player.Drop(0, drop + Vector3.right);
		Assert.Same(game, MinigameManager.GetActiveGame());
		// After one step the ball sits at the first drop's hit point and the dog follows it.
		Host.Step();
		Transform ball = game.GetComponent<DogPlayMinigame>().ball.transform;
		Assert.Equal(point, ball.position);
		Assert.Same(ball.GetComponent<AnimalTarget>(), dog.GetFollower().target);

		// Dragging the ball moves it to 2 units right of the drop point, checked to one decimal.
		Example.Drag(Example.ScreenPoint(ball.position), Example.ScreenPoint(drop + Vector3.right * 2f), 8);
		Assert.Equal(drop.x + 2f, ball.position.x, 1);

		int played = SaveData.currentData.achievementData.numPlayedBallGame;
		// The game ends on its own after the fetch, with activity at 8, the ball game counter
		// raised and the achievement reported.
		Assert.True(Example.RunUntil(() => MinigameManager.GetActiveGame() == null));
		Assert.True(dog.props.hasPlayedToday && dog.props.properties.activity == 8);
		Assert.Equal(played + 1, SaveData.currentData.achievementData.numPlayedBallGame);
		Assert.Contains(GameService.reportedProgress, p => p.achievementId == "playedOutside");
		Assert.Same(pen.GetTargetByType(AnimalTargetType.Outdoor), dog.GetFollower().target);

		Example.Back();
		// With the dirt bucket added and five more play items in the definition, entering again
		// puts the play item in slot 4 and keeps the bucket.
		Inventory.AddDirtBucket();
		pen.animalDefinition.items.AddRange(Enumerable.Repeat(slots[0].definition, 5));
		Player.Enter(area);
		Assert.True(Inventory.IsDirtBucketInInventory() && slots[4].definition == slots[0].definition);
		Assert.Equal(0, Host.exceptions);
	}
}
