/*
 * Drives the dog pen's clipboard board through the test harness. Each test starts a game in its
 * own temporary save folder, ends the tutorial, taps the dog pen, waits for the transition, then
 * taps the pen's board and checks what it shows. Changes made to the animal only appear after
 * leaving with Back and opening the board again, so the tests reopen it after every change. The
 * checkup quiz, its result popup and renaming are driven by calling the board's handlers directly.
 */
using System.Linq;
using GameServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClipboardTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets its own save folder.
	/// </summary>
	private readonly string m_Save = Example.TempDir();
	private static Clipboard board { get { return Example.clipboard; } }

	private static string Loca(string key) {
		return LocalizationController.Instance.GetLocalizedValue(key);
	}

	/// <summary>
	/// Waits up to 120 frames for the pen transition to end, so the board tap comes only after the
	/// camera has reached the pen.
	/// </summary>
	private static Animal StartAndOpenBoard() {
		Player.FinishTutorial();
		Example.Tap(Example.pens[AnimalType.Dog].gameObject);
		Assert.True(Example.RunUntil(() => !UISystem.IsTransitionActive(), 120));
		return OpenBoard();
	}

	private static Animal OpenBoard() {
		Example.Tap(Example.pens[AnimalType.Dog].board.gameObject);
		Assert.Equal(UIStateID.clipboard, UISystem.currentState.id);
		Assert.True(board.active);
		return Example.pens[AnimalType.Dog].animal;
	}

	/// <summary>
	/// Finds the icon-and-text popup and checks that it is visible with the professor's icon, so
	/// callers only need to compare its text.
	/// </summary>
	private static UISystem.Popup IconPopup() {
		UISystem.Popup popup = Example.ui.popups.First(p => p.type == PopupType.iconText);
		Assert.True(popup.root.activeSelf);
		Assert.Same(Example.game.professor.icon, popup.icon.sprite);
		return popup;
	}

	[Fact]
	public void TheBoardShowsTheSelectedAnimalAndMarksItChecked() {
		Example.Start(m_Save);
		// Opened additively with no pen entered, the board shows an empty name; the state is
		// reverted before the dog's pen is entered.
		UISystem.SetState(UIStateID.clipboard, UIStateStyle.additive);
		Assert.True(board.active);
		Assert.Equal("", board.txtName.text);
		UISystem.RevertAdditiveState(UIStateID.clipboard, true);

		Animal dog = StartAndOpenBoard();
		Properties p = dog.props.properties;
		// Each slider holds the matching property divided by ten, so a health of 9 shows as 0.9.
		Assert.Equal(new[] { p.weight, p.health, p.activity, p.attitude, p.furcare }.Select(v => v / 10f),
			new[] { board.sliderWeight, board.sliderHealth, board.sliderActivity, board.sliderAttitude, board.sliderCare }.Select(s => s.value));
		Assert.Equal("Name: " + Loca(dog.props.nameLocaId), board.txtName.text);
		Assert.Equal("Kind: Dog", board.txtType.text);
		Assert.Equal("Age: " + dog.props.age, board.txtAge.text);
		Assert.Same(dog.image, board.icon.sprite);
		Assert.Equal("Not examined yet", board.txtStatus.text);
		Assert.True(board.btnCheckup.gameObject.activeSelf && board.furCareObject.activeSelf);
		// Opening the board counts as the animal's check for today.
		Assert.True(dog.props.GotCheckedToday);
	}

	[Fact]
	public void TheStatusAndCheckupFollowTheHealthAndFurCareTheKind() {
		Example.Start(m_Save);
		Animal dog = StartAndOpenBoard();
		// With health 1 and the small-animal flag, the status still reads not examined, and the
		// checkup button and fur care block are both hidden.
		dog.props.properties.health = 1;
		dog.props.isSmallAnimal = true;
		Example.Back();
		OpenBoard();
		Assert.Equal("Not examined yet", board.txtStatus.text);
		Assert.False(board.btnCheckup.gameObject.activeSelf || board.furCareObject.activeSelf);

		// At 9 the illness shows as getting better, and a set name replaces the localized one.
		dog.props.properties.health = 9;
		dog.props.name = "Bruno";
		Example.Back();
		OpenBoard();
		Assert.Equal("Illness: " + dog.props.illness + " (getting better)", board.txtStatus.text);
		Assert.Equal("Name: Bruno", board.txtName.text);

		// A health of 10 reads as healed.
		dog.props.properties.health = 10;
		Example.Back();
		OpenBoard();
		Assert.Equal("Illness: Healed", board.txtStatus.text);

		// Once the illness is Healed, health 0 no longer brings the checkup button back.
		dog.props.properties.health = 0;
		dog.props.illness = AnimalIllness.Healed;
		Example.Back();
		OpenBoard();
		Assert.False(board.btnCheckup.gameObject.activeSelf);
	}

	[Fact]
	public void TheCheckupQuizHealsOnTheRightAnswerAndOffersARetryOnAWrongOne() {
		Example.Start(m_Save);
		Animal dog = StartAndOpenBoard();
		// The question and the three answers come from the inspection case for the dog's illness.
		InspectionCase c = Game.illnesses.GetIllnessData(dog.props.illness);
		board.OnCheckup();
		Assert.True(board.animator.GetBool("quiz"));
		Assert.Equal(Loca(c.locaIdDescription), board.txtQuestion.text);
		Assert.Equal(new[] { c.locaIdChoice1, c.locaIdChoice2, c.locaIdChoice3 }.Select(Loca), board.txtAnswers.Select(t => t.text));

		// By the asserts below, answer 1 is wrong for this case and answer 2 is right.
		board.OnAnswer(1);
		Assert.True(Player.Playing(ESound.quizWrong));
		Assert.Equal(Loca("INSPECTION_WRONG"), IconPopup().text.text);
		// -1 closes the quiz without an answer; the popup's yes then reopens it for a retry, and
		// health stays at 0.
		board.OnAnswer(-1);
		Assert.False(board.animator.GetBool("quiz"));
		Example.ui.OnPopupButton(PopupRetval.yes);
		Assert.True(board.animator.GetBool("quiz"));
		Assert.Equal(0, dog.props.properties.health);

		// The right answer sets health to the checked value, closes the quiz, hides the checkup
		// button and reports exactly one achievement.
		board.OnAnswer(2);
		Assert.Equal(Properties.healthChecked, dog.props.properties.health);
		Assert.False(board.animator.GetBool("quiz"));
		Assert.Equal("Illness: " + dog.props.illness + " (getting better)", board.txtStatus.text);
		Assert.False(board.btnCheckup.gameObject.activeSelf);
		Assert.True(Player.Playing(ESound.quizRight));
		Assert.Equal(Loca("INSPECTION_CORRECT"), IconPopup().text.text);
		Assert.Equal("healedAnimals", Assert.Single(GameService.reportedProgress).achievementId);
		Assert.True(dog.props.checkedToday);
		Example.ui.OnPopupButton(PopupRetval.yes);

		// With the quiz open, the first Back only closes the quiz and keeps the board; the second
		// Back leaves to the box state.
		board.OnCheckup();
		Example.Back();
		Assert.False(board.animator.GetBool("quiz"));
		Assert.True(board.active);
		Example.Back();
		Assert.Equal(UIStateID.box, UISystem.currentState.id);
		Assert.False(board.active);
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void RenamingNamesTheAnimalAndItsLabel() {
		Example.Start(m_Save);
		Animal dog = StartAndOpenBoard();
		GameObject popup = Example.objects["RenamePopup"];
		InputField input = popup.GetComponentInChildren<InputField>(true);
		string old = Loca(dog.props.nameLocaId);
		// The popup is filled with the current localized name, all of it selected.
		board.ShowRename();
		Assert.True(popup.activeSelf);
		Assert.Equal(old, input.text);
		Assert.Equal(new[] { 0, old.Length }, new[] { input.selectionAnchorPosition, input.selectionFocusPosition });

		// An empty text is accepted and clears the name.
		input.text = "";
		board.FinishRename();
		Assert.False(popup.activeSelf);
		Assert.Equal("", dog.props.name);

		board.ShowRename();
		input.text = "Buddy";
		// HideRename closes the popup and drops the typed text, so the name stays empty.
		board.HideRename();
		Assert.False(popup.activeSelf);
		Assert.Equal("", dog.props.name);

		board.ShowRename();
		input.text = "Buddy";
		board.FinishRename();
		Assert.Equal("Buddy", dog.props.name);
		Assert.Equal("Name: Buddy", board.txtName.text);
		// The pen's label under Names takes on the new name too.
		Assert.Contains("Buddy", Example.objects["Names"].GetComponentsInChildren<Text>().Select(t => t.text));
	}
}
