/*
 * Runs at most one minigame at a time. StartGame finds the prefab registered for a type,
 * instantiates it and passes the animal, item, area and position to DogPlayMinigame or
 * StrokeMinigame. It then announces the type through onMinigameStart. StopGame destroys that
 * object, announces MinigameType.none and saves. All state is static, and FindPrefab reads the
 * prefabs from the last constructed instance.
 */
using UnityEngine;

[System.Serializable]
public class MinigamePrefab
{
	public MinigameType type;
	public GameObject prefab;
}

public class MinigameManager : MonoBehaviour
{
    public MinigamePrefab[] prefabs;

	/// <summary>
	/// Starts as an empty handler, so it can be invoked without a null check; it receives none when
	/// a game stops.
	/// </summary>
	public static System.Action<MinigameType> onMinigameStart = (_type) => {};

	public static MinigameType activeMinigame { get; protected set; }

	private static MinigameManager instance;
	private static GameObject activeGame;

	public MinigameManager()
    {
		instance = this;
		activeMinigame = MinigameType.none;
	}

	public static void StartGame(MinigameType _type, Animal _animal, AnimalItemDefinition item, OutdoorArea _area = null, Vector3 targetWorldPosition = new Vector3()) {
		// A second start while a game is active is refused with a warning, not queued.
		if (activeGame != null) {
			Debug.LogWarning("cannot start minigame, there is already a game active");
			return;
		}

		var prefab = FindPrefab(_type);
		if (prefab == null) {
			Debug.LogError("no prefab for this minigame found! check the list in the minigame manager");
			return;
		}
		activeGame = Instantiate(prefab);
        activeGame.name = "Minigame_" + _type.ToString();
        activeMinigame = _type;
		// Types other than PlayOutdoor and Stroke are instantiated without any setup call.
		switch (_type) {
		case MinigameType.PlayOutdoor:
			var playGame = activeGame.GetComponent<DogPlayMinigame>();
			playGame.Setup(item, _area, targetWorldPosition);
            // item.name is read here, so PlayOutdoor needs a non-null item.
            AnalyticsHelper.TrackPetToys(_animal, item.name, "MiniGame");
			break;
		case MinigameType.Stroke:
			var strokeGame = activeGame.GetComponent<StrokeMinigame>();
			strokeGame.Setup(_animal, item);
            break;
        }
        onMinigameStart(_type);
	}

	public static void StopGame() {
		if (activeGame != null) {
			// Destroy takes effect at the end of the frame, so the caller's code keeps running
			// after this returns, and the minigame's OnDestroy does its cleanup then.
			GameObject.Destroy(activeGame);
			activeGame = null;
			activeMinigame = MinigameType.none;
            onMinigameStart(MinigameType.none);
            SaveData.Save();
        }
    }

	static GameObject FindPrefab(MinigameType _type) {
		// The first entry with a matching type wins; this needs a constructed instance.
		for (int i = 0; i < instance.prefabs.Length; ++i) {
			if (_type == instance.prefabs[i].type) {
				return instance.prefabs[i].prefab;
			}
		}
		return null;
	}

	public static GameObject GetActiveGame()
    {
		return activeGame;
	}
}
