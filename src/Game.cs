/*
 * Acts as the scene's central MonoBehaviour. In Awake it stores itself as the static instance,
 * looks up manager components (animal factory, day cycle, tutorial, illnesses, decorations) among
 * managerObjects, and wires store, cross-promo and rewarded-video events to its own handlers.
 * Other code reaches those managers through the static properties, which are only filled once
 * Awake has run. StartPlaying has two modes: with _uiLoaded false it resets the scene and applies
 * save data without setting isIngame; with true it enables the tutorial, sets isIngame and fires
 * OnStartPlaying. Once isIngame is set, both modes return early until StopPlaying clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviour {
	public static AnimalFactory animalFactory {
		get;
		protected set;
	}
	public static DayCycle dayCycle {
		get;
		protected set;
	}
	public static NWOTutorial tutorial {
		get;
		protected set;
	}
	public static Illnesses illnesses {
		get;
		protected set;
	}
	public static DecoContainer decoContainer {
		get;
		protected set;
	}
	public static bool isIngame {
		get;
		protected set;
	}
	public static bool adsDeactivated {
		get;
		protected set;
	}

	public Season season;
	public GiftTime editorGiftTime;
	/// <summary>
	/// Both actions start as empty lambdas so they can be invoked without a null check even when
	/// nothing has subscribed.
	/// </summary>
	public static System.Action OnStartPlaying = () => {};
	public static System.Action OnTutorialEnd = () => {};
	public GameObject ingameStoreObject;
	public CrossPromoWrapper crossPromoWrapper;
	public Professor professor;
	public AudioClip cleanupSound;
	public GameObject[] managerObjects;
	public Camera camPreview;
	public GameObject particleHearts;
	[SerializeField] private bool _showNews;

	public const int requiredStarsForGroom = 2;
	private const int numEasterDays = 3;
	private static Game instance;
	/// <summary>
	/// x and y are the first and last day, inclusive, compared against the current day of month 12
	/// in UpdateGifts.
	/// </summary>
	private static Vector2 christmasRange = new Vector2(24f, 26f);
	/// <summary>
	/// True when _d falls in the given month and year on a day from _startDay to _startDay +
	/// numEasterDays - 1. For example, _startDay 10 with numEasterDays 3 accepts days 10, 11 and
	/// 12.
	/// </summary>
	private static bool EasterRange(int _startDay, int _month, int _year, DateTime _d) {
		return _d.Day >= _startDay && _d.Day <= _startDay + numEasterDays - 1 && _d.Month == _month && _d.Year == _year;
	}
	public static Game Instance {
		get { return instance; }
		// Only assigns while instance is still null; Awake writes the field directly instead.
		protected set {
			if(instance == null) {
				instance = value;
			}
		}
	}

	void Awake() {
		instance = this;

		Options.Init();

		GameServiceController.ConfigService();
		// Login runs only when the stored flag is 1, and the default of 0 means no login until
		// that key has been written.
		if(PlayerPrefs.GetInt("play_game_services", 0) == 1) {
			GameServiceController.Login();
		}

		for(int i = 0; i < managerObjects.Length; i++) {
			animalFactory = managerObjects[i].GetComponent<AnimalFactory>();
			if(animalFactory == null) {
				animalFactory = managerObjects[i].GetComponentInChildren<AnimalFactory>(true);
			}
			if(animalFactory != null) {
				break;
			}
		}
		for(int i = 0; i < managerObjects.Length; i++) {
			dayCycle = managerObjects[i].GetComponent<DayCycle>();
			if(dayCycle == null) {
				dayCycle = managerObjects[i].GetComponentInChildren<DayCycle>(true);
			}
			if(dayCycle != null) {
				break;
			}
		}
		// Each manager is the first component of its type found on a managerObjects entry or its
		// children, inactive ones included, so the array order decides which one wins when several
		// exist.
		animalFactory = FindManagerObject(animalFactory);
		dayCycle = FindManagerObject(dayCycle);
		tutorial = FindManagerObject(tutorial);
		illnesses = FindManagerObject(illnesses);
		decoContainer = FindManagerObject(decoContainer);
		decoContainer.Init();

		// The day cycle starts inactive; the _uiLoaded false branch of StartPlaying switches it
		// on.
		dayCycle.gameObject.SetActive(false);
		ingameStoreObject.SetActive(true);

		Store.IngameStore.OnCoinPackageBought += OnCoinPackageBought;
		Store.IngameStore.OnPurchase += OnProductPurchased;
		Store.IngameStore.OnUnlockContent += OnContentUnlocked;
		// Store texts are resolved through the localization lookup.
		Store.IngameStore.LocaCallback = LocalizationController.Instance.GetLocalizedValue;
		Store.IngameStoreUI.OnClickSound += PlayClickSound;

		crossPromoWrapper.Init();
		CrossPromo.CrossPromo.onButtonClick += PlayClickSound;

		RewardedVideos.onHelperVideoShown += CleanAllBoxes;
		RewardedVideos.onDoctorVideoShown += HealAllAnimals;
	}
	void Start() {
		Handheld.StopActivityIndicator();
		// Includes inactive objects under every root of the active scene, so each SeasonalObject
		// gets the inspector season even if it is hidden.
		List<SeasonalObject> seasonalObjects = FindAllComponentsInScene<SeasonalObject>();
		for(int i = 0; i < seasonalObjects.Count; i++) {
			seasonalObjects[i].SetSeason(season);
		}

		if(previewCamera.gameObject.activeSelf) {
			previewCamera.gameObject.SetActive(false);
		}

		// Unload waits two seconds and then releases assets that are no longer referenced.
		StartCoroutine(Unload());
	}
	private IEnumerator Unload() {
		yield return new WaitForSeconds(2.0f);
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Returns the first match. With an empty managerObjects the passed _ref comes back unchanged;
	/// otherwise a failed search logs an error and returns the last lookup's null result.
	/// </summary>
	private T FindManagerObject<T>(T _ref) {
		T _retVal = _ref;
		for(int i = 0; i < managerObjects.Length; i++) {
			_retVal = managerObjects[i].GetComponent<T>();
			if(_retVal == null) {
				_retVal = managerObjects[i].GetComponentInChildren<T>(true);
			}
			if(_retVal != null) {
				return _retVal;
			}
		}
		Debug.LogError("Game: couldn't find type " + typeof(T) + "in managers");
		return _retVal;
	}
	private List<T> FindAllComponentsInScene<T>() {
		List<T> result = new List<T>();
		List<GameObject> rootObjects = new List<GameObject>();
		SceneManager.GetActiveScene().GetRootGameObjects(rootObjects);

		for(int i = 0; i < rootObjects.Count; ++i) {
			T[] comps = rootObjects[i].GetComponentsInChildren<T>(true);
			if(comps != null) {
				for(int j = 0; j < comps.Length; ++j) {
					result.Add(comps[j]);
				}
			}
		}

		return result;
	}
	void Update() {

	}
	public static void StartPlaying(bool _uiLoaded) {
		if(isIngame) {
			return;
		}
		if(_uiLoaded) {
			tutorial.enabled = true;
			tutorial.SetQuestActive(SaveData.currentData.tutorialQuestId, SaveData.currentData.tutorialQuestStep);
			isIngame = true;

			string appVersion = Application.version;
			// The news popup appears once per app version, using Application.version as the
			// PlayerPrefs key. It only appears when _showNews is set and no tutorial quest is
			// active.
			if(!tutorial.IsActive && instance._showNews && !PlayerPrefs.HasKey(appVersion)) {
				UISystem.ShowPopup(PopupType.news, string.Empty);
				PlayerPrefs.SetInt(appVersion, 1);
			}


			// Invokes the day callback with the current day so listeners refresh immediately.
			dayCycle.onDayUpdated(dayCycle.day);

			OnStartPlaying();
		} else {
			// The scene is cleared before SaveData.currentData.Apply restores state. The day
			// cycle, inventory, gifts, store notices, UI state and camera mode are set only after
			// that.
			ResetScene();
			SaveData.currentData.Apply();
			dayCycle.gameObject.SetActive(true);
			dayCycle.onDayUpdated(dayCycle.day);
			TeldeTia.SetActiveRecursively(dayCycle.endDayTrigger.gameObject, true);
			AtmoSoundPlayer.SetEnabled(true);
			UpdateInventoryItems(true);
			instance.UpdateGifts();
			Store.IngameStore.NotifyIAPs(false);
			UISystem.SetState(UIStateID.ingame);
			CamControl.SetMode();
		}
	}
	/// <summary>
	/// Clearing isIngame lets the next StartPlaying call run again.
	/// </summary>
	public static void StopPlaying() {
		AtmoSoundPlayer.SetEnabled(false);
		ResetScene();
		dayCycle.StopPlaying();
		tutorial.CleanUp();
		isIngame = false;
	}
	private static void ResetScene() {
		MinigameManager.StopGame();
		animalFactory.ClearBoxes();
		Inventory.Cleanup();
		Shelf.ResetSelected();
		AnimalBox.ResetSelected();
		decoContainer.HideAll();
	}
	/// <summary>
	/// Only restores the dirt-bucket flag at game start; with false nothing happens.
	/// </summary>
	public static void UpdateInventoryItems(bool _gamestart) {
		if(_gamestart) {
			Inventory.SetSaveData(SaveData.currentData.dirtBucketInInventory);
		}
	}
	public void OnProductRestored(string _productId) {
		Debug.Log("inapp was restored: " + _productId + " (no tracking is done for this)");
	}
	/// <summary>
	/// Free purchases are not logged.
	/// </summary>
	public void OnProductPurchased(string _sku, string _currency, float _price) {
		if(_price > 0f) {
			FacebookWrapper.LogPurchase(_sku, _currency, _price);
		}
	}
	/// <summary>
	/// The unlocked product id is passed as the animal type to create.
	/// </summary>
	public void OnContentUnlocked(string _productId) {
		animalFactory.CreateRandomAnimalByType(_productId, true, null);
	}
	public void OnCoinPackageBought(int coinAmount) {
		// One percent, at least 1, goes through RewardsHelper.RewardCoins and the rest is added
		// directly. For 250 coins: floor(2.5) = 2 rewarded, 248 added. For 50 coins: floor(0.5) =
		// 0 is raised to 1, and 49 are added.
		int free = Mathf.Max(1, Mathf.FloorToInt(coinAmount * 0.01f));	//1 %
		new RewardsHelper().RewardCoins(free);
		SaveData.AddCoins(coinAmount - free);
	}
	public void PlayClickSound() {
		if(Options.playSounds) {
			SoundPlayer.Instance.Play(ESound.btn_confirm_01);
		}
	}
	/// <summary>
	/// Runs AutoClean on every box, then plays the cleanup clip on this object's AudioSource when
	/// sounds are enabled.
	/// </summary>
	public void CleanAllBoxes() {
		AnimalBox[] boxes = animalFactory.boxes;
		for(int i = 0; i < boxes.Length; i++) {
			boxes[i].AutoClean();
		}
		if(Options.playSounds) {
			GetComponent<AudioSource>().PlayOneShot(cleanupSound);
		}
	}
	/// <summary>
	/// Only animals with health at or below 0 are set to Properties.healthChecked and marked as
	/// checked today. The selected animal also gets a new Properties applied.
	/// </summary>
	public void HealAllAnimals() {
		foreach(AnimalBox box in animalFactory.boxes) {
			if(box.animal != null) {
				if(box.animal.props.properties.health <= 0) {
					box.animal.props.properties.health = Properties.healthChecked;
					box.animal.props.checkedToday = true;
				}
			}
		}
		Animal currentAnimal = GetCurrentAnimal();
		if(currentAnimal != null) {
			currentAnimal.props.properties.Apply(new Properties());
		}
	}
	public static Shelf GetCurrentShelf() {
		if(IClickTarget.selectedClickTarget == null) {
			return null;
		}
		// Compares the exact type, so a subclass of Shelf yields null.
		return (IClickTarget.selectedClickTarget.GetType() == typeof(Shelf)) ? (Shelf)IClickTarget.selectedClickTarget : null;
	}
	public static Animal GetCurrentAnimal() {
		if(AnimalBox.selected != null) {
			return AnimalBox.selected.animal;
		}
		return null;
	}
	public static Professor GetProfessor() {
		return instance.professor;
	}
	/// <summary>
	/// Checks run in order: tutorial veto, shelf and box selection excluding each other, the stroke
	/// minigame lock, then per-type quest thresholds. Types not listed are allowed.
	/// </summary>
	public static bool IsClickTargetAllowed(ClickTargetType _type, IClickTarget target) {
		if(!tutorial.IsClickTargetAllowed(target)) {
			return false;
		}
		if(_type == ClickTargetType.shelf && AnimalBox.selected != null) {
			return false;
		} else if(_type != ClickTargetType.shelf && Shelf.currentSelected != null) {
			return false;
		}
		if(AnimalBox.selected != null && MinigameManager.activeMinigame == MinigameType.Stroke) {
			return false;
		}
		switch(_type) {
			case ClickTargetType.box: {
					// A box is clickable once the quest id reaches either threshold. For example,
					// with questIDBoxEnabled 3 and questIdClickEnabled 5, quest id 4 passes
					// through the first check.
					if(SaveData.currentData.tutorialQuestId >= tutorial.questIDBoxEnabled) {
						return true;
					}
					return SaveData.currentData.tutorialQuestId >= tutorial.questIdClickEnabled;
				}
			case ClickTargetType.shelf:
			case ClickTargetType.clipboard:
			case ClickTargetType.play:
			case ClickTargetType.boxDoor:
			case ClickTargetType.animal:
			case ClickTargetType.gift: {
					return SaveData.currentData.tutorialQuestId >= tutorial.questIdClickEnabled;
				}
			case ClickTargetType.prof: {
					return SaveData.currentData.tutorialQuestId >= tutorial.questIdProfEnabled;
				}
			case ClickTargetType.exit: {
					return tutorial.IsEndDayEnabled;
				}
		}
		return true;
	}
	private void OnApplicationPause(bool isPaused) {
		IronSource.Agent.onApplicationPause(isPaused);
	}
	/// <summary>
	/// Saves only while a game is running.
	/// </summary>
	private void OnApplicationQuit() {
		if(isIngame) {
			UICoins.OnQuit();
			SaveData.Save();
		}
	}
	/// <summary>
	/// Allowed types pass at once. Otherwise the type's IAP id decides: an empty id returns false,
	/// and a purchased or non-sellable item counts as unlocked. A locked type opens the store on
	/// that item unless the tutorial is active.
	/// </summary>
	public static bool CheckAnimalType(AnimalType _type) {
		if(animalFactory.IsTypeAllowed(_type)) {
			return true;
		}
		string iap = animalFactory.GetAnimalIAP(_type);
		if(string.IsNullOrEmpty(iap)) {
			Debug.LogError("animal iap id not found: " + _type);
			return false;
		}
		bool unlocked = Store.IngameStore.IsPurchased(iap);
		Store.IapItem item = Store.IngameStore.GetItem(iap);
		if(item != null && !item.Sellable) {
			unlocked = true;
		}
		if(!unlocked && !tutorial.IsActive) {
			Store.IngameStoreUI.Show(iap);
		}
		return unlocked;
	}

	public static Camera previewCamera {
		get { return instance.camPreview; }
	}
	/// <summary>
	/// Moves the hearts object to _pos, clears old particles and emits 10 at once.
	/// </summary>
	public static void PlayHeartParticles(Vector3 _pos) {
		instance.particleHearts.transform.position = _pos;
		ParticleSystem ps = instance.particleHearts.GetComponentInChildren<ParticleSystem>();
		ps.Clear();
		ps.Emit(10);
	}
	/// <summary>
	/// Precedence: an editor-only override when not none, then the listed Easter windows, then the
	/// Christmas days, otherwise none.
	/// </summary>
	private void UpdateGifts() {
		DateTime now = DateTime.Now;
        if (Application.isEditor && editorGiftTime != GiftTime.none)
        {
            Gift.UpdateGifts(editorGiftTime);
        }
        else if (EasterRange(15, 4, 2017, now) || EasterRange(31, 3, 2018, now) || EasterRange(20, 4, 2019, now) || EasterRange(11, 4, 2020, now))
        {
            Gift.UpdateGifts(GiftTime.easter);
        }
        else if (now.Month == 12 && now.Day >= christmasRange.x && now.Day <= christmasRange.y)
        {
            Gift.UpdateGifts(GiftTime.xmas);
        }
        else
        {
            Gift.UpdateGifts(GiftTime.none);
        }
	}
}
