/// <summary>
/// Illness states of an animal, with None as the zero default.
/// </summary>
public enum AnimalIllness {
	None,
	Healed,
	Flu,
	Fleas,
	Injury
}
