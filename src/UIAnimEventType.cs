/// <summary>
/// Whether a UIGroup's show or hide animation has just finished.
/// </summary>
public enum UIAnimEventType {
	shown,
	hidden
}
