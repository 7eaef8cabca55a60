/// <summary>
/// Two values, yes and no, for a yes-or-no answer.
/// </summary>
public enum PopupRetval {
	yes,
	no
}
