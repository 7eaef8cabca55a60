/// <summary>
/// Kinds of Clickable, held in each Clickable's type field.
/// </summary>
public enum ClickableType {
	standard,
	clipboard
}
