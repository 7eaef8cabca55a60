/// <summary>
/// How UISystem enters a state: at once, after a fade, or layered.
/// </summary>
public enum UIStateStyle {
	standard,
	crossfade,
	additive
}
