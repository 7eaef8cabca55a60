/// <summary>
/// Three popup kinds: news, iconText and buyDeco.
/// </summary>
public enum PopupType {
	news,
	iconText,
	buyDeco
}
