/// <summary>
/// Kinds of animal, with None as the zero default.
/// </summary>
public enum AnimalType {
	None,
	Dog,
	Cat,
	Rabbit,
	All
}
