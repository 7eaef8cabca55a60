/// <summary>
/// States a decoration can be in, with standard as the zero default.
/// </summary>
public enum DecoState {
	standard,
	preview,
	purchased,
	lowCoins
}
