/// <summary>
/// Minigames; during Stroke the selected pen's animal keeps its place.
/// </summary>
public enum MinigameType {
	none,
	Stroke,
	PlayOutdoor
}
