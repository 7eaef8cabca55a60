/// <summary>
/// Kinds of special decoration: none, or music.
/// </summary>
public enum DecoTypeSpecial {
	none,
	music
}
