/// <summary>
/// Gift seasons; a gift shows only during its time, never at none.
/// </summary>
public enum GiftTime {
	none,
	easter,
	xmas
}
