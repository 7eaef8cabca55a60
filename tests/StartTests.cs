/*
 * Checks start-up and shared systems. The tests cover loading a save into the scene and stopping
 * play, the news popup, saving on quit and restoring on the next start, localization keys, UI
 * states and popups, the sound player, the tutorial's quest limits and seasonal gifts. Tests that
 * must attach handlers or change settings before play call Example.Load and then run two frames
 * with Host.Run; the others call Example.Start. Restarting tests call Host.Quit and start again on
 * the same temporary folder, so each run reads what the previous one saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renvefen.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests {
	private readonly string m_Save = Example.TempDir();

	[Fact]
	public void StartLaysTheSaveIntoTheSceneAndStopLeavesTheGame() {
		bool started = false;
		Example.Load(m_Save);
		// Attached before the first frames so the start event is caught.
		Game.OnStartPlaying += () => started = true;
		Host.Run(2);

		Assert.Same(Example.factory, Game.animalFactory);
		Assert.NotNull(Game.dayCycle);
		Assert.NotNull(Game.illnesses);
		Assert.NotNull(Game.decoContainer);
		Assert.True(Example.objects["Snowman"].activeSelf);
		Assert.False(Example.objects["Flowers"].activeSelf);
		Assert.False(Example.game.camPreview.gameObject.activeSelf);
		Assert.Equal(UIStateID.ingame, UISystem.currentState.id);
		Assert.True(Game.isIngame && started && Game.dayCycle.gameObject.activeSelf);
		Assert.Equal(2, Example.factory.animals.Count);
		Assert.Equal(0, Host.exceptions);

		// Stopping removes every animal, frees every pen and turns the tutorial off.
		Game.StopPlaying();
		Assert.False(Game.isIngame);
		Assert.Empty(Example.factory.animals);
		Assert.True(Example.pens.Values.All(p => p.IsFree()));
		Assert.False(Example.tutorial.enabled || Example.tutorial.IsActive);
	}

	[Fact]
	public void NewsShowOncePerVersionWhenNoTutorialRuns() {
		// The news popup counts as shown while its root object is active.
		Func<bool> newsShown = () => Example.ui.popups.First(p => p.type == PopupType.news).root.activeSelf;
		Example.Start(m_Save);
		// Not on the first start, while the tutorial runs; shown on the second, after it ended;
		// not again on the third.
		Assert.False(newsShown());
		Player.FinishTutorial();
		Host.Quit();

		Example.Start(m_Save);
		Assert.True(newsShown());
		Host.Quit();

		Example.Start(m_Save);
		Assert.False(newsShown());
	}

	[Fact]
	public void QuittingWhileIngameSavesAndTheNextStartAppliesIt() {
		Example.Start(m_Save);
		Player.FinishTutorial();
		Animal dog = Example.pens[AnimalType.Dog].animal;
		dog.props.name = "Bruno";
		dog.props.properties.weight = 7;
		Example.pens[AnimalType.Dog].GetTargetByType(AnimalTargetType.Food).fill = 1;
		SaveData.AddCoins(25);
		Inventory.AddDirtBucket();
		Game.dayCycle.day = 3;
		// Quest 1 step 11 is a point inside the tutorial, so after the restart the tutorial is
		// active again.
		SaveData.currentData.tutorialQuestId = 1;
		SaveData.currentData.tutorialQuestStep = 11;
		int[] ids = Example.factory.animals.Select(a => a.props.id).ToArray();
		// Quitting while ingame saves; each change made above is read back after the restart.
		Host.Quit();

		Example.Start(m_Save);
		Animal loaded = Example.pens[AnimalType.Dog].animal;
		Assert.Equal(ids, Example.factory.animals.Select(a => a.props.id).ToArray());
		Assert.Equal("Bruno", loaded.props.name);
		Assert.Contains("Bruno", Example.objects["Names"].GetComponentsInChildren<Text>().Select(t => t.text));
		Assert.Equal(7, loaded.props.properties.weight);
		Assert.Equal(1, Example.pens[AnimalType.Dog].GetTargetByType(AnimalTargetType.Food).fill);
		Assert.Equal(25, SaveData.coins);
		Assert.True(Inventory.IsDirtBucketInInventory());
		Assert.Equal(3, Game.dayCycle.day);
		Assert.True(Example.tutorial.IsActive);
		Assert.Equal(1, SaveData.currentData.tutorialQuestId);
		Assert.Equal(11, SaveData.currentData.tutorialQuestStep);
	}

	[Fact]
	public void EveryKeyHasATextAndAnUnknownKeyComesBackAsItself() {
		Example.Start(m_Save);
		LocalizationController loca = LocalizationController.Instance;
		// An unknown key comes back unchanged, and the final check relies on that to find keys
		// with no text.
		Assert.Equal("NO_SUCH_KEY", loca.GetLocalizedValue("NO_SUCH_KEY"));

		List<string> keys = new List<string>();
		keys.AddRange(Enum.GetNames(typeof(AnimalIllness)).Select(n => "ILLNESS_" + n));
		// Pen kinds in upper case, such as DOG.
		keys.AddRange(Example.pens.Keys.Select(k => k.ToString().ToUpper()));
		keys.AddRange(Example.ui.popups.Select(p => p.locaId));
		foreach(AnimalBox pen in Example.pens.Values) {
			keys.Add(pen.locaEmpty);
			keys.AddRange(pen.animalDefinition.items.Select(i => i.loca));
		}
		keys.AddRange(Example.factory.animals.Select(a => a.props.nameLocaId));
		foreach(InspectionCase c in Game.illnesses.inspectionCases) {
			keys.AddRange(new[] { c.locaIdDescription, c.locaIdChoice1, c.locaIdChoice2, c.locaIdChoice3 });
		}
		// Every key that comes back as itself has no text, so the expected list is empty.
		Assert.Equal(new string[0], keys.Where(k => loca.GetLocalizedValue(k) == k).ToArray());
	}

	[Fact]
	public void UIStatesShowTheirGroupsAndPopupsCallBack() {
		Example.Start(m_Save);
		Player.FinishTutorial();
		// Box is set plainly, the deco shop is laid over it, and reverting the shop returns to
		// box.
		UISystem.SetState(UIStateID.box, UIStateStyle.standard);
		Assert.True(Example.inventory.active);
		Assert.False(Example.clipboard.active);

		UISystem.SetState(UIStateID.decoShop);
		Assert.True(Example.inventory.active && Example.decoShop.active);
		UISystem.RevertAdditiveState(UIStateID.decoShop, true);
		Assert.False(Example.decoShop.active);
		Assert.Equal(UIStateID.box, UISystem.currentState.id);

		// During a crossfade the old state stays current; the new one becomes current one frame
		// after the transition ends.
		UISystem.SetState(UIStateID.clipboard, UIStateStyle.crossfade);
		Assert.True(UISystem.IsTransitionActive());
		Assert.Equal(UIStateID.box, UISystem.currentState.id);
		Assert.True(Example.RunUntil(() => !UISystem.IsTransitionActive(), 60));
		Host.Step();
		Assert.Equal(UIStateID.clipboard, UISystem.currentState.id);
		Assert.True(Example.clipboard.active);

		PopupRetval? answer = null;
		Sprite icon = new Sprite();
		// The popup shows the text and icon, passes the pressed button to the callback and then
		// hides.
		UISystem.ShowPopup(PopupType.iconText, "hello", icon, r => answer = r);
		UISystem.Popup popup = Example.ui.popups.First(p => p.type == PopupType.iconText);
		Assert.True(popup.root.activeSelf);
		Assert.Equal("hello", popup.text.text);
		Assert.Same(icon, popup.icon.sprite);
		Example.ui.OnPopupButton(PopupRetval.yes);
		Assert.Equal(PopupRetval.yes, answer);
		Assert.False(popup.root.activeSelf);

		UISystem.SetState(UIStateID.box, UIStateStyle.standard);
		// Back from box leads to ingame and hides the inventory.
		Example.Back();
		Assert.Equal(UIStateID.ingame, UISystem.currentState.id);
		Assert.False(Example.inventory.active);
	}

	[Fact]
	public void SoundsPlayThroughInstancesUnlessSoundsAreOff() {
		Example.Start(m_Save);
		SoundHandle handle = SoundPlayer.Instance.Play(ESound.click, new Vector3(1f, 2f, 3f));
		Assert.True(handle.isPlaying);
		Assert.True(Player.Playing(ESound.click));
		// Unity keeps an AudioSource volume between 0 and 1, so 3 reads back as 1.
		handle.SetVolume(3f);
		AudioSource source = SoundPlayer.Instance.GetComponentsInChildren<AudioSource>().First(s => s.clip.name == "click");
		Assert.Equal(1f, source.volume);
		Assert.Equal(new Vector3(1f, 2f, 3f), source.transform.position);
		handle.Stop(SoundStopMode.AsAuthored);
		// Thirty frames let the stop finish; the stopped handle stays stopped even after its
		// source is used for the next sound.
		Host.Run(30);
		Assert.False(handle.isPlaying);

		SoundHandle reused = SoundPlayer.Instance.Play(ESound.quizRight);
		Assert.True(reused.isPlaying);
		Assert.False(handle.isPlaying);

		Store.IngameStoreUI.OnClickSound();
		Assert.True(Player.Playing(ESound.btn_confirm_01));
		reused.Stop(SoundStopMode.AsAuthored);
		Host.Run(60);
		// The store's and the cross promo's click handlers both play the confirm sound.
		CrossPromo.CrossPromo.onButtonClick();
		Assert.True(Player.Playing(ESound.btn_confirm_01));

		// With sounds off, Play returns a handle that is not playing.
		Options.playSounds = false;
		Host.Run(90);
		Assert.False(SoundPlayer.Instance.Play(ESound.decoBuy).isPlaying);
		Assert.False(Player.Playing(ESound.decoBuy));
	}

	[Fact]
	public void TheTutorialRunsItsQuestsAndAnswersFromTheCurrentStep() {
		bool ended = false;
		Example.Load(m_Save);
		Game.OnTutorialEnd += () => ended = true;
		Host.Run(2);
		NWOTutorial tutorial = Example.tutorial;
		AnimalBox dog = Example.pens[AnimalType.Dog], cat = Example.pens[AnimalType.Cat];

		Assert.True(tutorial.IsActive);
		Assert.Equal(0, SaveData.currentData.tutorialQuestId);
		Assert.Equal(0, SaveData.currentData.tutorialQuestStep);
		Assert.True(Example.objects["TutorialHighlight"].activeSelf);
		// At quest 0 step 0 the box can't be left, the day can't end, food is allowed but cleaning
		// is not, and the tree is the buyable decoration.
		Assert.False(tutorial.CanLeaveBox());
		Assert.False(tutorial.IsEndDayEnabled);
		Assert.True(tutorial.IsItemTypeAllowed(AnimalTargetType.Food));
		Assert.False(tutorial.IsItemTypeAllowed(AnimalTargetType.Clean));
		Assert.Equal("deco_tree", tutorial.BuyableDecoID);
		// Shelf drops open within 10 frames while the leave button stays disabled; by step 1
		// leaving is allowed and the highlight is gone.
		Assert.True(Example.RunUntil(() => tutorial.CanDropOnShelf, 10));
		Assert.False(Example.inventory.btnLeave.interactable);

		Assert.True(Example.RunUntil(() => SaveData.currentData.tutorialQuestStep == 1, 10));
		Assert.True(tutorial.CanLeaveBox());
		Assert.True(Example.RunUntil(() => !tutorial.CanDropOnShelf, 10));
		Assert.False(Example.objects["TutorialHighlight"].activeSelf);
		Assert.True(Example.inventory.btnLeave.interactable);

		// Quest 1 allows ending the day and allows taps on the dog pen only.
		Assert.True(Example.RunUntil(() => SaveData.currentData.tutorialQuestId == 1, 10));
		Assert.True(tutorial.IsEndDayEnabled);
		Assert.True(tutorial.IsClickTargetAllowed(dog));
		Assert.False(tutorial.IsClickTargetAllowed(cat));
		Assert.False(ended);

		// Finishing reaches quest 2, raises OnTutorialEnd and lifts every limit.
		Player.FinishTutorial();
		Assert.True(ended);
		Assert.Equal(2, SaveData.currentData.tutorialQuestId);
		Assert.True(tutorial.IsClickTargetAllowed(cat) && tutorial.IsItemTypeAllowed(AnimalTargetType.Clean) && tutorial.CanLeaveBox() && tutorial.CanDropOnShelf);
	}

	[Fact]
	public void GiftsFollowTheEditorsGiftTimeOnlyInTheEditor() {
		Example.Load(m_Save);
		Example.game.editorGiftTime = GiftTime.easter;
		// In the editor the gift follows editorGiftTime, so the easter gift shows and xmas
		// doesn't.
		Host.isEditor = true;
		Host.Run(2);
		Assert.True(Example.objects["Gift_easter"].activeSelf);
		Assert.False(Example.objects["Gift_xmas"].activeSelf);

		// The second load sets the same gift time, but the asserts expect it ignored, with xmas
		// shown only from 24 to 26 December by the current date.
		Example.Load(m_Save);
		Example.game.editorGiftTime = GiftTime.easter;
		Host.Run(2);
		DateTime now = DateTime.Now;
		Assert.False(Example.objects["Gift_easter"].activeSelf);
		Assert.Equal(now.Month == 12 && now.Day >= 24 && now.Day <= 26, Example.objects["Gift_xmas"].activeSelf);
	}
}
