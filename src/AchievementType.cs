/// <summary>
/// healedAnimals is 0, the default of an unset field of this type.
/// </summary>
public enum AchievementType {
	healedAnimals,
	wasteToBin,
	playedOutside,
	StrokeMeter,
	decoBought
}
