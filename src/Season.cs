/// <summary>
/// Four seasons, spring to winter, compared by SeasonalObject.SetSeason.
/// </summary>
public enum Season {
	spring,
	summer,
	autumn,
	winter
}
