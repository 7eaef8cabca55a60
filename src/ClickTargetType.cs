/// <summary>
/// Kinds of click target checked before a click; exit ends the day.
/// </summary>
public enum ClickTargetType {
	box,
	shelf,
	clipboard,
	play,
	boxDoor,
	animal,
	gift,
	prof,
	exit
}
