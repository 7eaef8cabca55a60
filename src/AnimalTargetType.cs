/// <summary>
/// Kinds of pen spot and care item; undef is returned when there is no target.
/// </summary>
public enum AnimalTargetType {
	undef,
	Pose,
	Outdoor,
	Inside,
	Door,
	Food,
	Drink,
	Clean,
	Dirt,
	Play,
	Stroke,
	StrokeBrush,
	SpecialFood
}
