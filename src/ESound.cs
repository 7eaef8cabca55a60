/// <summary>
/// Sounds for the sound player, such as ItemOnNoTarget for a refused drop.
/// </summary>
public enum ESound {
	click,
	btn_confirm_01,
	Cancel,
	ItemOnNoTarget,
	YellowWaste,
	PET_STROKE,
	decoBuy,
	decoView,
	dollMouseOpen,
	dollMouseClose,
	quizRight,
	quizWrong
}
