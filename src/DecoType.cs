/// <summary>
/// Kinds of decoration, either standard or special.
/// </summary>
public enum DecoType {
	standard,
	special
}
