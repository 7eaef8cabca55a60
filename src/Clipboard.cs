/*
 * Shows a record card for the animal that Game reports as current: stat sliders, name, type, age,
 * illness status and a portrait. It also runs a three-choice checkup quiz and a rename popup. Show
 * copies the current animal into currentAnimal and fills every widget through UpdateValues. The
 * quiz and rename handlers then work on that same animal, so Show must run before any of them. The
 * animator's "quiz" flag switches the quiz overlay on and off, and OnBack reads it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clipboard : UIGroup {
	public static Clipboard instance { get; protected set; }

	public Image icon;
	public Text txtType;
	public Text txtName;
	public Text txtAge;
	public Text txtStatus;
	public Slider sliderWeight;
	public Slider sliderHealth;
	public Slider sliderActivity;
	public Slider sliderAttitude;
	public Slider sliderCare;
	public GameObject furCareObject;
	public Button btnCheckup;
	public Text txtQuestion;
	public Text[] txtAnswers;

	/// <summary>
	/// Set on each Show and used by every later handler, so it stays the animal that was current
	/// when the card opened.
	/// </summary>
	private Animal currentAnimal;
	private InspectionCase illnessData;

	[SerializeField]
    private GameObject RenamePopup;

    [SerializeField]
    private Text RenameText;

    [SerializeField]
    private Text RenameNamePrefix;

    [SerializeField]
    private InputField RenameInput;


    public override void Init() {
		instance = this;

		base.Init();
                // The rename popup gets a fixed localized "name: " label once here, because it
                // never changes per animal.
                RenameNamePrefix.text = LocalizationController.Instance.GetLocalizedValue("PROPS_NAME") + ": ";
	}

	public override void Reset() {
		base.Reset();
	}

	public override void Show(bool _show, UIStateID _newState, UIStateID _lastState, bool _instant) {
		if(_show) {
			// With no current animal the card still opens, but nothing is filled in and
			// GotCheckedToday is left unset.
			currentAnimal = Game.GetCurrentAnimal();

			if (currentAnimal == null) {
				Debug.LogError("Show clipboard: no animal selected!");
				base.Show(_show, _newState, _lastState, _instant);
				return;
			}

			UpdateValues();
			// Showing the card counts as checking the animal for today, after its values are
			// drawn.
			currentAnimal.props.GotCheckedToday = true;
		}

		base.Show(_show, _newState, _lastState, _instant);
	}

        private string GetNameString()
        {
            // A player-given name wins. An empty or null name falls back to the localized default
            // name of the animal's kind.
            string name = string.IsNullOrEmpty(currentAnimal.props.name) ? LocalizationController.Instance.GetLocalizedValue(currentAnimal.props.nameLocaId) : currentAnimal.props.name;
            return LocalizationController.Instance.GetLocalizedValue("PROPS_NAME") + ": " + name;
        }

	private void UpdateValues() {
		if (currentAnimal == null) {
			return;
		}

		Properties current = currentAnimal.props.properties;
		float maxValue = Properties.maxValue;

		// Each slider takes the stat as a fraction of Properties.maxValue; for example, a weight
		// of 3 with a maxValue of 6 gives 0.5. maxValue is a float local, so this is a float
		// division.
		sliderWeight.value = current.weight / maxValue;
		sliderCare.value = (current.furcare ) / maxValue;
		sliderActivity.value = current.activity / maxValue;
		sliderAttitude.value = current.attitude / maxValue;
		sliderHealth.value = current.health / maxValue;
                // The fur-care row is hidden for small animals.
                furCareObject.SetActive(!currentAnimal.props.isSmallAnimal);
                
		icon.sprite = currentAnimal.image;
		txtName.text = GetNameString();
		txtType.text = LocalizationController.Instance.GetLocalizedValue("PROPS_TYPE") + ": " + LocalizationController.Instance.GetLocalizedValue(current.animalType.ToString().ToUpper());
		txtAge.text = LocalizationController.Instance.GetLocalizedValue("PROPS_AGE") + ": " + currentAnimal.props.age.ToString();
		
		// Health picks the status line: at or below 1 it reads as not yet checked, exactly
		// maxValue reads as healed, and anything between names the illness plus a progress text.
		if (currentAnimal.props.properties.health <= 1) {
			txtStatus.text = LocalizationController.Instance.GetLocalizedValue("PROPS_ILLNESS_NOT_CHECKED");
		}
		else if (currentAnimal.props.properties.health == Properties.maxValue) {
			txtStatus.text = LocalizationController.Instance.GetLocalizedValue("PROPS_ILLNESS") + ": " + LocalizationController.Instance.GetLocalizedValue("ILLNESS_Healed");
		}
		else {
			txtStatus.text = LocalizationController.Instance.GetLocalizedValue("PROPS_ILLNESS") + ": " + LocalizationController.Instance.GetLocalizedValue("ILLNESS_" + currentAnimal.props.illness.ToString()) + " " + LocalizationController.Instance.GetLocalizedValue("PROPS_ILLNESS_PROGRESS");
		}

		// A checkup can only start while health is at or below zero and the animal has a real
		// illness, that is, not Healed and not None.
		btnCheckup.gameObject.SetActive(currentAnimal.props.properties.health <= 0 && currentAnimal.props.illness != AnimalIllness.Healed && currentAnimal.props.illness != AnimalIllness.None);
	}

	public void OnClose() {
		UISystem.SetState(UIStateID.box, UIStateStyle.standard);
	}

	public void OnCheckup() {
		// illnessData is kept so that OnAnswer can compare against the same case's correctAnswer.
		// The code fills exactly three answer slots, so txtAnswers needs at least three entries.
		illnessData = Game.illnesses.GetIllnessData(currentAnimal.props.illness);

		txtQuestion.text	= LocalizationController.Instance.GetLocalizedValue(illnessData.locaIdDescription);
		txtAnswers[0].text	= LocalizationController.Instance.GetLocalizedValue(illnessData.locaIdChoice1);
		txtAnswers[1].text	= LocalizationController.Instance.GetLocalizedValue(illnessData.locaIdChoice2);
		txtAnswers[2].text	= LocalizationController.Instance.GetLocalizedValue(illnessData.locaIdChoice3);

		animator.SetBool("quiz", true);
	}

	public void OnAnswer(int _index) {
		// A negative index is the cancel path and closes the quiz without judging anything.
		if (_index < 0) {
			animator.SetBool("quiz", false);
		}
		else if (_index == illnessData.correctAnswer) {
			// Achievement event
			Achievements.OnEvent(AchievementType.healedAnimals);

			// A right answer raises health to Properties.healthChecked. UpdateValues then redraws
			// the status and hides the checkup button, because the health check fails from then
			// on.
			currentAnimal.props.properties.health = Properties.healthChecked;

			animator.SetBool("quiz", false);

			UpdateValues();

			SoundPlayer.Instance.Play(ESound.quizRight);

			UISystem.ShowPopup(PopupType.iconText, LocalizationController.Instance.GetLocalizedValue("INSPECTION_CORRECT"), Game.GetProfessor().icon, null);

			currentAnimal.props.checkedToday = true;
		}
		else {
			SoundPlayer.Instance.Play(ESound.quizWrong);
		
			// A wrong answer leaves the quiz state alone and offers a retry through the popup
			// callback.
			UISystem.ShowPopup(PopupType.iconText, LocalizationController.Instance.GetLocalizedValue("INSPECTION_WRONG"), Game.GetProfessor().icon, OnRetry);
		}
	}

	public void OnRetry(PopupRetval _retval) {
		if (_retval == PopupRetval.yes) {
			animator.SetBool("quiz", true);
		}
	}

    /// <summary>
    /// Back first closes an open quiz and only then the whole card. It returns false when neither
    /// is up, so the caller can handle the key.
    /// </summary>
    public override bool OnBack()
    {
        if (animator.GetBool("quiz"))
        {
            animator.SetBool("quiz", false);
            return true;
        }
        if (animator.GetBool("show"))
        {
            OnClose();
            return true;
        }
        return false;
    }

    void Rename(string name)
    {

        currentAnimal.props.name = name;
        txtName.text = GetNameString();

        // The animal's box shows the name too, so it is refreshed along with the card.
        currentAnimal.GetBox().UpdateName();

    }

    public void ShowRename()
    {
        // The popup is prefilled with the name the box currently shows, which is localized when no
        // custom name is set.
        string currentName = currentAnimal.GetBox().GetLocalizedName();
        RenameText.text = currentName;
        RenamePopup.SetActive(true);
        RenameInput.text = currentName;
        RenameInput.Select();
        // Selecting from 0 to the text length highlights the whole prefilled name, so typing
        // replaces it.
        RenameInput.selectionAnchorPosition = 0;
        RenameInput.selectionFocusPosition = RenameInput.text.Length;
    }
    
    public void HideRename()
    {
        RenamePopup.SetActive(false);
    }
    
    public void FinishRename()
    {
        HideRename();
        // An empty result is ignored, so the animal keeps its old name.
        if (string.IsNullOrEmpty(RenameText.text))
            return;
        Rename(RenameText.text);
    }
}
