using UnityEngine;

/// <summary>
/// The minigames' part of the scene: the prefabs of stroking and of the ball game with its ball, and
/// the outdoor area joined to the dog's pen.
/// </summary>
public static partial class Example {
	static partial void BuildMinigames() {
		GameObject stroke = Obj("StrokeGame");
		StrokeMinigame strokeGame = stroke.AddComponent<StrokeMinigame>();
		strokeGame.strokeEffect = New<ParticleSystem>("StrokeEffect", stroke);
		strokeGame.brushIcon = Sprite("brush");
		strokeGame.nonItemStrokeProperties = new Properties() { activity = 1, attitude = 2 };
		Host.MakePrefab(stroke);

		GameObject play = Obj("PlayGame");
		DogPlayMinigame playGame = play.AddComponent<DogPlayMinigame>();
		GameObject ball = Obj("Ball", play);
		playGame.ball = ball.AddComponent<AnimalTarget>();
		playGame.ball.type = AnimalTargetType.Play;
		ball.AddComponent<MeshFilter>();
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BoxCollider>();
		ball.AddComponent<FingerForce>();
		Host.MakePrefab(play);

		objects["Minigames"].GetComponent<MinigameManager>().prefabs = new MinigamePrefab[] {
			new MinigamePrefab() { type = MinigameType.Stroke, prefab = stroke },
			new MinigamePrefab() { type = MinigameType.PlayOutdoor, prefab = play },
		};

		OutdoorArea area = Clickable(New<OutdoorArea>("OutdoorArea"), ClickTargetType.play, new Vector3(8f, 2f, 1f));
		area.transform.position = new Vector3(-4.5f, 4f, 5f);
		area.camTargetEnter = CamTarget("CamOutdoor", area.gameObject, new Vector3(0f, 0f, -8f));
		area.dropzone = area.gameObject.AddComponent<DropZone>();
		area.dropzone.dropZoneType = DropZoneType.Custom;
		pens[AnimalType.Dog].outdoorArea = area;

		// A clip whose speed follows the finger while stroking.
		objects["DogPrefab"].GetComponent<Animation>().AddClip(new AnimationClip() { length = 1f }, "idle");
	}
}
