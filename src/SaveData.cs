using System.IO;
using UnityEngine;

/// <summary>
/// The saved game: coins, tutorial progress, day, animals, decorations and inventory. Kept as JSON
/// in savegame.json under Application.persistentDataPath.
/// </summary>
[System.Serializable]
public class SaveData {
	private const string fileName = "savegame.json";

	public static System.Action<int> OnCoinsUpdated = _ => {};

	private static SaveData m_CurrentData;

	/// <summary>
	/// Loaded on first use.
	/// </summary>
	public static SaveData currentData {
		get {
			if(m_CurrentData == null) {
				Load();
			}
			return m_CurrentData;
		}
	}

	public static int coins {
		get { return currentData.numCoins; }
	}

	private static string filePath {
		get { return Path.Combine(Application.persistentDataPath, fileName); }
	}

	// A new game starts at the first step of the first quest, on day 1, with no coins.
	public int tutorialQuestId = 0;
	public int tutorialQuestStep = 0;
	public int day = 1;
	public int numCoins = 0;
	public bool dirtBucketInInventory;
	public int[] purchasedAnimalIds = new int[0];
	public AchievementData achievementData = new AchievementData();
	public AnimalSaveData[] animals = new AnimalSaveData[0];
	/// <summary>
	/// Null until the first save, so every decoration counts as new in a new game.
	/// </summary>
	public DecoItemSavedata[] decoData;
	/// <summary>
	/// The bought decorations of an old save, one bit per DecoItemInfo.idOld; 0 once the list
	/// holds them.
	/// </summary>
	public int oldDecoData;

	public static void AddCoins(int _coins) {
		currentData.numCoins += _coins;
		OnCoinsUpdated(coins);
	}

	/// <summary>
	/// Reads the saved game, or starts a new one when there is none.
	/// </summary>
	public static void Load() {
		if(File.Exists(filePath)) {
			m_CurrentData = JsonUtility.FromJson<SaveData>(File.ReadAllText(filePath));
		} else {
			m_CurrentData = new SaveData();
		}
	}

	/// <summary>
	/// Gathers the animals, decorations, inventory and day from the scene and writes the game.
	/// Coins and tutorial progress are kept up to date as they change.
	/// </summary>
	public static void Save() {
		SaveData data = currentData;

		data.animals = new AnimalSaveData[Game.animalFactory.animals.Count];
		for(int i = 0; i < data.animals.Length; i++) {
			data.animals[i] = new AnimalSaveData();
			data.animals[i].LoadFromAnimal(Game.animalFactory.animals[i]);
		}
		data.decoData = DecoShop.GetSaveData();
		data.oldDecoData = 0;
		data.dirtBucketInInventory = Inventory.GetSaveData();
		data.day = Game.dayCycle.day;

		File.WriteAllText(filePath, JsonUtility.ToJson(data));
	}

	/// <summary>
	/// Lays the saved game into the cleared scene. A game without animals gets the day's new
	/// arrivals.
	/// </summary>
	public void Apply() {
		AnimalFactory factory = Game.animalFactory;
		for(int i = 0; i < animals.Length; i++) {
			Animal animal = animals[i].CreateAnimalFromSaveData();
			// Ids handed out later must not repeat a saved one.
			if(animal != null) {
				factory.maxAnimalId = Mathf.Max(factory.maxAnimalId, animal.props.id + 1);
				// The pen's label was made before the saved name was set.
				animal.GetBox().UpdateName();
			}
		}
		DecoShop.SetSaveData(decoData, oldDecoData);
		Game.dayCycle.day = day;
		if(animals.Length == 0) {
			Game.dayCycle.BringNewAnimals();
		}
		OnCoinsUpdated(coins);
	}
}
