using System.Collections.Generic;
using Store;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene, built in code: only the objects, assets and field values that the game's fields and
/// lookups need.
/// </summary>
public static partial class Example {
	/// <summary>
	/// Notes the first values of the scripts' static fields before any script runs.
	/// </summary>
	static Example() {
		ReloadScripts();
	}

	private static void ReloadScripts() {
		Host.ReloadScripts(typeof(Game).Assembly, typeof(UnityEngine.Purchasing.Billing).Assembly);
	}

	public static Game game;
	public static AnimalFactory factory;
	public static NWOTutorial tutorial;
	public static UISystem ui;
	public static Inventory inventory;
	public static Clipboard clipboard;
	public static DecoShop decoShop;
	public static Camera camera;
	/// <summary>
	/// Both maps are cleared at the start of Build, so a second Load starts from empty maps.
	/// </summary>
	public static Dictionary<AnimalType, AnimalBox> pens = new Dictionary<AnimalType, AnimalBox>();
	/// <summary>
	/// Keyed by object name: Obj overwrites an earlier entry of the same name, so a lookup such as
	/// objects["Managers"] needs a name built only once, or gets the last object of that name.
	/// </summary>
	public static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	/// <summary>
	/// Builds, loads and runs the scene for the given frames, then quits as the player does.
	/// </summary>
	public static void Run(string dataPath, int frames) {
		Start(dataPath);
		Print("started");
		Host.Run(frames);
		Host.Quit();
		Print("quit");
	}

	private static void Print(string when) {
		// Indexing by (int)PopupType holds because BuildUI adds one popup per PopupType in enum
		// order, news first.
		Debug.Log(when + ": day " + Game.dayCycle.day + ", coins " + SaveData.coins + ", tutorial quest " + SaveData.currentData.tutorialQuestId + " step " + SaveData.currentData.tutorialQuestStep + ", news shown " + ui.popups[(int)PopupType.news].root.activeSelf);
		foreach(Animal animal in factory.animals) {
			Debug.Log("  " + animal.GetBox().name + ": animal " + animal.props.id + " " + animal.GetBox().GetLocalizedName() + " " + animal.props.properties);
		}
	}

	/// <summary>
	/// A fresh start: the scripts reloaded, the scene built and loaded, and two frames run so that
	/// the UI has loaded and the game plays.
	/// </summary>
	public static void Start(string dataPath) {
		Load(dataPath);
		Host.Run(2);
	}

	public static void Load(string dataPath) {
		// The host is reset and the scripts' statics reloaded before Build, so the scene is built
		// on fresh state and not on that of an earlier run.
		Host.Reset(dataPath);
		ReloadScripts();
		Build();
		Host.LoadScene();
	}

	private static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if(parent != null) {
			// worldPositionStays false keeps the new object's local transform, so it sits at the
			// parent's origin.
			go.transform.SetParent(parent.transform, false);
		}
		// Deactivation comes after parenting; children of an inactive object, such as those under
		// Quiz, stay active themselves but are inactive in the hierarchy.
		go.SetActive(active);
		objects[name] = go;
		return go;
	}

	private static T New<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	private static T Asset<T>(string name) where T : ScriptableObject {
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = name;
		return asset;
	}

	private static Sprite Sprite(string name) {
		return new Sprite() { name = name };
	}

	private static AudioClip Clip(string name) {
		// 44100 samples at 44100 Hz on one channel make a one-second clip; false means it is not
		// streamed.
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	private static Text Label(string name, GameObject parent) {
		return New<Text>(name, parent);
	}

	/// <summary>
	/// Each call makes a new asset named after the type, so equal types still get separate
	/// definitions; the five ints go in order to weight, furcare, activity, attitude and health.
	/// </summary>
	private static ItemTypeDefinition ItemType(AnimalTargetType type, int weight, int furcare, int activity, int attitude, int health) {
		ItemTypeDefinition t = Asset<ItemTypeDefinition>(type.ToString());
		Set(t, "m_TargetType", type);
		Set(t, "m_Weight", weight);
		Set(t, "m_Furcare", furcare);
		Set(t, "m_Activity", activity);
		Set(t, "m_Attitude", attitude);
		Set(t, "m_Health", health);
		return t;
	}

	/// <summary>
	/// The loca id also names the asset and its icon sprite.
	/// </summary>
	private static AnimalItemDefinition Item(string loca, ItemTypeDefinition type) {
		AnimalItemDefinition item = Asset<AnimalItemDefinition>(loca);
		Set(item, "m_ItemDefinition", type);
		Set(item, "m_Icon", Sprite(loca));
		Set(item, "m_LocaID", loca);
		return item;
	}

	private static CameraTarget CamTarget(string name, GameObject parent, Vector3 localPos) {
		CameraTarget target = New<CameraTarget>(name, parent);
		target.transform.localPosition = localPos;
		return target;
	}

	/// <summary>
	/// Returns the target so a call can be chained, as for the board and door in BuildPen; the
	/// Clickable points back to the target.
	/// </summary>
	private static T Clickable<T>(T target, ClickTargetType type, Vector3 size) where T : ClickTarget {
		target.clickTargetType = type;
		target.gameObject.AddComponent<BoxCollider>().size = size;
		target.gameObject.AddComponent<Clickable>().target = target;
		return target;
	}

	private static Animator Animated(GameObject go) {
		Animator animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = new RuntimeAnimatorController();
		return animator;
	}

	public static void Build() {
		pens.Clear();
		objects.Clear();

		camera = New<Camera>("Main Camera");
		// At z -10 with no rotation the camera looks along +z towards the pens at z 5.
		camera.transform.position = new Vector3(0f, 0f, -10f);
		CamControl camControl = camera.gameObject.AddComponent<CamControl>();
		camControl.cam = new CamControl.SceneCamera() { cam = camera };
		OcclusionManager occlusion = camera.gameObject.AddComponent<OcclusionManager>();
		Set(occlusion, "_portals", new List<OcclusionPortal>() { New<OcclusionPortal>("Portal") });
		Set(occlusion, "mainCamera", camera);
		New<ListenerControl>("Listener", camera.gameObject);
		AudioSource atmo = Obj("Atmo").AddComponent<AudioSource>();
		atmo.clip = Clip("atmo");
		atmo.loop = true;
		atmo.gameObject.AddComponent<AtmoSoundPlayer>();
		New<SceneInput>("SceneInput");

		SoundPlayer sound = New<SoundPlayer>("SoundPlayer");
		List<SoundPlayer.SoundEntry> sounds = new List<SoundPlayer.SoundEntry>();
		// One entry per ESound value, each with a one-second clip named after it, so a new enum
		// value needs no edit here.
		foreach(ESound s in System.Enum.GetValues(typeof(ESound))) {
			sounds.Add(new SoundPlayer.SoundEntry() { sound = s, clip = Clip(s.ToString()) });
		}
		sound.sounds = sounds.ToArray();

		// Order matters: BuildManagers makes factory and tutorial, which BuildUI's tutorial and
		// BuildPen use, and Game below reads the Managers and Store objects.
		BuildManagers();
		BuildUI();
		BuildStore();

		game = New<Game>("Game");
		game.gameObject.AddComponent<AudioSource>();
		game.season = Season.winter;
		game.cleanupSound = Clip("cleanup");
		game.managerObjects = new GameObject[] { objects["Managers"] };
		game.camPreview = New<Camera>("Preview Camera");
		game.ingameStoreObject = objects["Store"];
		game.crossPromoWrapper = New<CrossPromoWrapper>("CrossPromo");
		game.professor = New<Professor>("Professor");
		game.professor.icon = Sprite("professor");
		game.particleHearts = Obj("Hearts");
		New<ParticleSystem>("HeartParticles", game.particleHearts);
		Set(game, "_showNews", true);

		// Only the snowman matches the winter season set on game above.
		New<SeasonalObject>("Snowman").season = Season.winter;
		New<SeasonalObject>("Flowers").season = Season.spring;
		foreach(GiftTime time in new GiftTime[] { GiftTime.easter, GiftTime.xmas }) {
			// Gifts start inactive and are named Gift_easter and Gift_xmas.
			Obj("Gift_" + time, null, false).AddComponent<Gift>().time = time;
		}

		// Pens sit 9 units apart: Dog at -4.5, Cat at 4.5 and, from BuildProducts, Rabbit at 13.5;
		// only the cat has no brush.
		BuildPen(AnimalType.Dog, -4.5f, true);
		BuildPen(AnimalType.Cat, 4.5f, false);
		// BuildProducts appends the rabbit's pen to this array, so it must run after this line.
		factory.boxes = new AnimalBox[] { pens[AnimalType.Dog], pens[AnimalType.Cat] };
		BuildCare();
		BuildMinigames();
		BuildDeco();
		BuildProducts();
		BuildAds();
		// Completes the chain Dog, Cat, Rabbit; BuildProducts already linked Cat to Rabbit, and
		// these two lines leave that link as it is.
		pens[AnimalType.Dog].GetComponent<GameObjectLinkedList>().next = pens[AnimalType.Cat].gameObject;
		pens[AnimalType.Cat].GetComponent<GameObjectLinkedList>().prev = pens[AnimalType.Dog].gameObject;
		// Quest1Step0 comes from BuildTutorial during BuildUI; this step allows clicks on the
		// dog's pen only.
		TutorialSequenceTask penStep = objects["Quest1Step0"].GetComponent<TutorialSequenceTask>();
		penStep.restrictClickTargets = true;
		penStep.allowedClickTargets = new ClickTarget[] { pens[AnimalType.Dog] };
	}

	/// <summary>
	/// A call to a partial method that has no body does nothing; BuildProducts has its body in
	/// SceneStore.cs.
	/// </summary>
	static partial void BuildCare();
	static partial void BuildMinigames();
	static partial void BuildDeco();
	static partial void BuildProducts();
	static partial void BuildAds();

	private static void BuildManagers() {
		GameObject managers = Obj("Managers");
		factory = managers.AddComponent<AnimalFactory>();
		// Starts empty; each BuildPen call appends one entry for its kind.
		factory.typeInfos = new List<AnimalTypeInfo>();
		factory.maxNewAnimalsPerDay = 2;

		DayCycle dayCycle = New<DayCycle>("DayCycle", managers);
		dayCycle.endDayTrigger = Clickable(New<EndDayTrigger>("Exit"), ClickTargetType.exit, Vector3.one);
		dayCycle.endDayTrigger.transform.position = new Vector3(-7f, -4f, 0f);

		tutorial = New<NWOTutorial>("Tutorial", managers);
		tutorial.questIdClickEnabled = 1;
		tutorial.questIDBoxEnabled = 0;
		tutorial.questIdProfEnabled = 2;

		Illnesses illnesses = New<Illnesses>("Illnesses", managers);
		List<InspectionCase> cases = new List<InspectionCase>();
		foreach(AnimalIllness illness in new AnimalIllness[] { AnimalIllness.Flu, AnimalIllness.Fleas, AnimalIllness.Injury }) {
			// For Flu the keys are INSPECTION_FLU and INSPECTION_FLU_1 to INSPECTION_FLU_3; every
			// case takes answer 2.
			string key = "INSPECTION_" + illness.ToString().ToUpper();
			cases.Add(new InspectionCase() { illness = illness, locaIdDescription = key, locaIdChoice1 = key + "_1", locaIdChoice2 = key + "_2", locaIdChoice3 = key + "_3", correctAnswer = 2 });
		}
		illnesses.inspectionCases = cases.ToArray();

		New<DecoContainer>("Decorations", managers);

		MinigameManager minigames = New<MinigameManager>("Minigames");
		minigames.prefabs = new MinigamePrefab[0];
	}

	private static void BuildTutorial(Button leave, Image highlight) {
		List<SequencerWithStartIndex> quests = new List<SequencerWithStartIndex>();
		// Two quests of two steps; step ids are q * 10 + s, giving 0, 1, 10 and 11, and objects
		// are named Quest0Step0 to Quest1Step1.
		for(int q = 0; q < 2; q++) {
			SequencerWithStartIndex quest = New<SequencerWithStartIndex>("Quest" + q, tutorial.gameObject);
			for(int s = 0; s < 2; s++) {
				TutorialSequenceTask step = New<TutorialSequenceTask>("Quest" + q + "Step" + s, quest.gameObject);
				step.id = q * 10 + s;
				// Only the second step may leave the box, only quest 1 allows ending the day, and
				// only quest 0 limits items to food and drink.
				step.canLeaveBox = s == 1;
				step.endDayEnabled = q == 1;
				step.restrictItemTypes = q == 0;
				step.allowedItemTypes = new AnimalTargetType[] { AnimalTargetType.Food, AnimalTargetType.Drink };
				step.buyableDecoID = "deco_tree";
				if(s == 0) {
					HighlightButtonTask highlightTask = New<HighlightButtonTask>("Highlight", step.gameObject);
					Set(highlightTask, "_button", leave);
					Set(highlightTask, "_highlight", highlight);
					SetButtonInteractableTask interactable = New<SetButtonInteractableTask>("Interactable", step.gameObject);
					Set(interactable, "_button", leave);
					Set(interactable, "_interactable", false);
					Set(New<AllowTutorialShelfDrop>("ShelfDrop", step.gameObject), "_tutorial", tutorial);
				} else {
					// The array is taken before this loop adds anything, so the new reset tasks
					// are not themselves reset; true includes inactive objects.
					foreach(ResettableTask task in quest.GetComponentsInChildren<ResettableTask>(true)) {
						Set(New<ResetResettableTask>("Reset" + task.name, step.gameObject), "_task", task);
					}
				}
			}
			quests.Add(quest);
		}
		tutorial.quests = quests.ToArray();
	}

	private static void BuildUI() {
		GameObject root = Obj("UI");
		ui = root.AddComponent<UISystem>();
		ui.states = new UISystem.UIState[] {
			new UISystem.UIState() { id = UIStateID.camStartToBox, style = UIStateStyle.crossfade, followState = UIStateID.box },
			new UISystem.UIState() { id = UIStateID.camStartToZooBG, style = UIStateStyle.crossfade, followState = UIStateID.box },
			new UISystem.UIState() { id = UIStateID.decoShop, style = UIStateStyle.additive },
		};
		ui.dragItem = New<Image>("DragItem", root);
		ui.dragItemText = Label("DragItemText", ui.dragItem.gameObject);
		List<UISystem.Popup> popups = new List<UISystem.Popup>();
		// Enum order fixes each popup's index in ui.popups; for news the loca id is POPUP_NEWS.
		foreach(PopupType type in System.Enum.GetValues(typeof(PopupType))) {
			GameObject popup = Obj("Popup_" + type, root);
			popups.Add(new UISystem.Popup() { type = type, root = popup, text = Label("Text", popup), icon = New<Image>("Icon", popup), locaId = "POPUP_" + type.ToString().ToUpper() });
		}
		ui.popups = popups.ToArray();

		inventory = New<Inventory>("Inventory", root);
		Animated(inventory.gameObject);
		inventory.states = new UIStateID[] { UIStateID.camStartToBox, UIStateID.box, UIStateID.clipboard, UIStateID.shelf, UIStateID.play };
		inventory.slotImages = new Image[Inventory.numSlots];
		for(int i = 0; i < Inventory.numSlots; i++) {
			inventory.slotImages[i] = New<Image>("Slot" + i, inventory.gameObject);
		}
		inventory.btnToggle = New<Button>("Toggle", inventory.gameObject);
		inventory.btnLeave = New<Button>("Leave", inventory.gameObject);
		inventory.btnStroke = New<Button>("Stroke", inventory.gameObject);
		inventory.btnBrush = New<Button>("Brush", inventory.gameObject);
		GameObject itemPrefab = Obj("ItemPrefab");
		itemPrefab.AddComponent<Item>();
		Host.MakePrefab(itemPrefab);
		Set(inventory, "m_ItemPrefab", itemPrefab.GetComponent<Item>());
		// The dirt bucket has all five stats at 0; the water bucket has activity 1 and health 1.
		Set(inventory, "m_DirtBucketDefinition", Item("ITEM_DIRT_BUCKET", ItemType(AnimalTargetType.Dirt, 0, 0, 0, 0, 0)));
		Set(inventory, "m_WaterBucketDefinition", Item("ITEM_WATER", ItemType(AnimalTargetType.Drink, 0, 0, 1, 0, 1)));
		Image highlight = New<Image>("TutorialHighlight", root);
		highlight.gameObject.SetActive(false);
		// Needs inventory.btnLeave, so it follows the buttons above; the highlight starts hidden.
		BuildTutorial(inventory.btnLeave, highlight);

		clipboard = New<Clipboard>("Clipboard", root);
		Animated(clipboard.gameObject);
		clipboard.states = new UIStateID[] { UIStateID.clipboard };
		GameObject c = clipboard.gameObject;
		clipboard.icon = New<Image>("Icon", c);
		clipboard.txtType = Label("Type", c);
		clipboard.txtName = Label("Name", c);
		clipboard.txtAge = Label("Age", c);
		clipboard.txtStatus = Label("Status", c);
		clipboard.sliderWeight = New<Slider>("Weight", c);
		clipboard.sliderHealth = New<Slider>("Health", c);
		clipboard.sliderActivity = New<Slider>("Activity", c);
		clipboard.sliderAttitude = New<Slider>("Attitude", c);
		clipboard.furCareObject = Obj("FurCare", c);
		clipboard.sliderCare = New<Slider>("Care", clipboard.furCareObject);
		clipboard.btnCheckup = New<Button>("Checkup", c);
		GameObject quiz = Obj("Quiz", c, false);
		clipboard.txtQuestion = Label("Question", quiz);
		// Three answers, matching the three choices of each inspection case.
		clipboard.txtAnswers = new Text[] { Label("Answer1", quiz), Label("Answer2", quiz), Label("Answer3", quiz) };
		GameObject rename = Obj("RenamePopup", c, false);
		Set(clipboard, "RenamePopup", rename);
		Set(clipboard, "RenameNamePrefix", Label("RenamePrefix", rename));
		InputField input = New<InputField>("RenameInput", rename);
		// Set before the field below reads it, so RenameText is the same Text as the input's.
		input.textComponent = Label("RenameText", input.gameObject);
		Set(clipboard, "RenameInput", input);
		Set(clipboard, "RenameText", input.textComponent);

		decoShop = New<DecoShop>("DecoShop", root);
		Animated(decoShop.gameObject);
		decoShop.states = new UIStateID[] { UIStateID.decoShop };
		decoShop.items = new DecoItemInfo[0];
		decoShop.entryPrefab = Obj("DecoEntry", decoShop.gameObject);
		decoShop.entryPrefab.AddComponent<DecoShopEntry>();
		decoShop.entryParent = New<GridLayoutGroup>("DecoGrid", New<ScrollRect>("DecoScroll", decoShop.gameObject).gameObject).transform;
		decoShop.txtCoins = Label("Coins", decoShop.gameObject);
		ui.groups = new UIGroup[] { inventory, clipboard, decoShop };

		// C# evaluates the New call on the left before the right side, so objects["UICoins"]
		// already holds the new object.
		New<UICoins>("UICoins", root).txtCoins = Label("Text", objects["UICoins"]);
		AnimalAction action = New<AnimalAction>("AnimalAction", root);
		action.icon = New<Image>("Icon", action.gameObject);
		action.handIcon = Sprite("hand");
		action.progress = New<Slider>("Progress", action.gameObject);
		Names names = New<Names>("Names", root);
		names.prefab = Obj("NameLabel");
		// Names needs a Text in its prefab; this label is it.
		Label("Text", names.prefab);
		Host.MakePrefab(names.prefab);
	}

	private static void BuildStore() {
		// The store's root starts inactive; Game gets it as ingameStoreObject.
		GameObject root = Obj("Store", null, false);
		IngameStore store = root.AddComponent<IngameStore>();
		IngameStoreUI storeUI = root.AddComponent<IngameStoreUI>();
		storeUI.animator = Animated(root);
		storeUI.entryPrefab = StoreEntry("StoreEntry", root);
		storeUI.specialEntry = StoreEntry("SpecialEntry", root).GetComponent<IngameStoreEntry>();
		storeUI.textCoins = Label("Coins", root);
		storeUI.panel = New<GridLayoutGroup>("Panel", root).GetComponent<RectTransform>();
		storeUI.btnClose = Obj("Close", root);
		storeUI.btnRestore = Obj("Restore", root);
		storeUI.header = Obj("Header", root);
		storeUI.background = Obj("Background", root);
		storeUI.scrollRectEntries = New<ScrollRect>("Scroll", root);
		Set(storeUI, "_animalCategoryButtonAnimator", Animated(Obj("CategoryAnimals", root)));
		Set(storeUI, "_bundleCategoryButtonAnimator", Animated(Obj("CategoryBundles", root)));
		Set(storeUI, "_coinsCategoryButtonAnimator", Animated(Obj("CategoryCoins", root)));

		IngameStorePopup popup = New<IngameStorePopup>("CoinsPopup", root);
		popup.animator = Animated(popup.gameObject);
		popup.btnYes = Obj("Yes", popup.gameObject);
		popup.btnNo = Obj("No", popup.gameObject);
		popup.btnOK = Obj("OK", popup.gameObject);
		popup.message = Label("Message", popup.gameObject);
		storeUI.popup = popup;

		IngameStoreSelection selection = New<IngameStoreSelection>("Selection", root);
		selection.gameObject.AddComponent<RectTransform>();
		selection.transformMask = Obj("Mask", selection.gameObject).AddComponent<RectTransform>();
		selection.screenshot = New<Image>("Screenshot", selection.gameObject);
		selection.bought = Obj("Bought", selection.gameObject);
		selection.countdown = Obj("Countdown", selection.gameObject);
		selection.textCountdown = Label("CountdownText", selection.countdown);
		selection.textStandard = Label("Description", selection.gameObject);
		selection.textWithCountdown = Label("DescriptionWithCountdown", selection.gameObject);
		selection.btnBuy = StoreButton("Buy", selection.gameObject, false);
		// Read after StoreButton set it, so it is the button's own label.
		selection.textBtnBuy = selection.btnBuy.text;
		selection.btnBuyCoins = StoreButton("BuyCoins", selection.gameObject, true);
		selection.textBtnBuyCoins = selection.btnBuyCoins.text;
		storeUI.selection = selection;
		// Left empty here; BuildProducts, run later in Build, fills it through objects["Store"].
		store.items = new List<IapItem>();
	}

	private static GameObject StoreEntry(string name, GameObject parent) {
		IngameStoreEntry entry = New<IngameStoreEntry>(name, parent);
		entry.image = New<Image>("Image", entry.gameObject);
		entry.textTitle = Label("Title", entry.gameObject);
		entry.bought = Obj("Bought", entry.gameObject);
		entry.timer = Obj("Timer", entry.gameObject);
		entry.highlight = Obj("Highlight", entry.gameObject, false);
		return entry.gameObject;
	}

	private static IngameStoreButton StoreButton(string name, GameObject parent, bool withCoins) {
		IngameStoreButton button = New<IngameStoreButton>(name, parent);
		button.text = Label("Text", button.gameObject);
		button.withCoins = withCoins;
		return button;
	}

	/// <summary>
	/// A pen of the kind with its targets, door, board and camera targets, the kind's items and
	/// two variations of the kind.
	/// </summary>
	private static void BuildPen(AnimalType kind, float x, bool brushable) {
		string name = kind.ToString();
		AnimalDefinition definition = Asset<AnimalDefinition>(name);
		Set(definition, "m_AnimalType", kind);
		Set(definition, "m_PetDefinition", ItemType(AnimalTargetType.Stroke, 0, 0, 0, 3, 0));
		Set(definition, "m_HasBrush", brushable);
		// Pens without a brush get a null brush definition.
		Set(definition, "m_BrushDefinition", brushable ? ItemType(AnimalTargetType.StrokeBrush, 0, 3, 0, 1, 0) : null);
		// For Dog the food and treat ids are ITEM_FOOD_DOG and ITEM_TREAT_DOG; ITEM_CLEAN and
		// ITEM_BALL share names across pens but are new assets each time.
		Set(definition, "m_Items", new List<AnimalItemDefinition>() {
			Item("ITEM_FOOD_" + name.ToUpper(), ItemType(AnimalTargetType.Food, 3, 0, 0, 0, 1)),
			Item("ITEM_CLEAN", ItemType(AnimalTargetType.Clean, 0, 0, 0, 1, 1)),
			Item("ITEM_TREAT_" + name.ToUpper(), ItemType(AnimalTargetType.SpecialFood, 1, 0, 0, 2, 0)),
			Item("ITEM_BALL", ItemType(AnimalTargetType.Play, 0, 0, 3, 1, 0)),
		});

		AnimalBox box = New<AnimalBox>("Pen_" + name);
		box.transform.position = new Vector3(x, 0f, 5f);
		Set(box, "m_AnimalDefinition", definition);
		Clickable(box, ClickTargetType.box, new Vector3(8f, 6f, 1f));
		box.dropzone = box.gameObject.AddComponent<DropZone>();
		box.dropzone.dropZoneType = DropZoneType.Custom;
		box.gameObject.AddComponent<GameObjectLinkedList>();
		box.locaEmpty = "PEN_EMPTY";
		box.startPos = Obj("Start", box.gameObject).transform;
		box.startPos.localPosition = new Vector3(0f, -1f, -0.6f);
		box.camTargetEnter = CamTarget("CamEnter", box.gameObject, new Vector3(0f, 0f, -8f));
		box.camTargetStroke = CamTarget("CamStroke", box.gameObject, new Vector3(0f, 0f, -3f));
		Clickable(New<InspectionBoard>("Board", box.gameObject), ClickTargetType.clipboard, Vector3.one).transform.localPosition = new Vector3(2.5f, 2f, -1f);

		Door door = Clickable(New<Door>("Door", box.gameObject), ClickTargetType.boxDoor, Vector3.one);
		door.transform.localPosition = new Vector3(2.5f, -2f, -1f);
		door.gameObject.AddComponent<Animation>();
		door.animOpen = new AnimationClip() { length = 0.5f };
		door.animClose = new AnimationClip() { length = 0.5f };

		// Each target's id is its index here, Pose 0 to SpecialFood 7.
		AnimalTargetType[] types = { AnimalTargetType.Pose, AnimalTargetType.Inside, AnimalTargetType.Outdoor, AnimalTargetType.Door, AnimalTargetType.Food, AnimalTargetType.Drink, AnimalTargetType.Clean, AnimalTargetType.SpecialFood };
		for(int i = 0; i < types.Length; i++) {
			AnimalTarget target = New<AnimalTarget>(types[i].ToString(), box.gameObject);
			target.type = types[i];
			target.id = i;
			target.runInsteadOfWalk = types[i] == AnimalTargetType.Outdoor;
			// x runs from -2 to 1.5 in 0.5 steps; Outdoor, at index 2, sits at (-1, 2, -0.6), all
			// others at y -1.
			target.transform.localPosition = new Vector3(i * 0.5f - 2f, types[i] == AnimalTargetType.Outdoor ? 2f : -1f, -0.6f);
		}
		// A second pen of the same kind would replace the first in pens.
		pens[kind] = box;

		Animal prefab = New<Animal>(name + "Prefab");
		prefab.clickTargetType = ClickTargetType.animal;
		prefab.gameObject.AddComponent<TargetFollower>();
		prefab.gameObject.AddComponent<AnimationQueue>();
		prefab.gameObject.AddComponent<Animation>();
		prefab.gameObject.AddComponent<AudioControl>().clip = Clip(name);
		prefab.gameObject.AddComponent<BoxCollider>().enabled = false;
		prefab.gameObject.AddComponent<Clickable>().target = prefab;
		prefab.gameObject.AddComponent<DropZone>().dropZoneType = DropZoneType.Custom;
		prefab.gameObject.AddComponent<AnimalDropHandler>();
		Host.MakePrefab(prefab.gameObject);

		// Read back and extended, so each kind's variations follow the earlier ones; ?? covers the
		// field being null before the first pen.
		List<AnimalVariation> variations = new List<AnimalVariation>(Get<AnimalVariation[]>(factory, "animalPrefabs") ?? new AnimalVariation[0]);
		int first = variations.Count;
		for(int v = 0; v < 2; v++) {
			AnimalVariation variation = Asset<AnimalVariation>(name + v);
			variation.basePrefab = prefab;
			variation.image = Sprite(name + v);
			variation.nameLocaId = "NAME_" + name.ToUpper() + v;
			variation.age = 2 + v;
			variation.illness = v == 0 ? AnimalIllness.Flu : AnimalIllness.Fleas;
			variation.walkSpeed = 2f;
			variation.runSpeed = 4f;
			variation.properties = new Properties() { animalType = kind, weight = 4, furcare = 3, activity = 5, attitude = 4, health = 0 };
			variations.Add(variation);
		}
		Set(factory, "animalPrefabs", variations.ToArray());
		// last is the index of the second variation just added: Dog gets 0 to 1, Cat 2 to 3,
		// Rabbit 4 to 5.
		factory.typeInfos.Add(new AnimalTypeInfo() { name = name, type = kind, iapID = "animal_" + name.ToLower(), free = true, prefabIndices = new Indices[] { new Indices() { first = first, last = first + 1 } } });
	}
}
