/// <summary>
/// Kinds of drop zone, with Unknown as the zero default.
/// </summary>
public enum DropZoneType {
	Unknown,
	Shelf,
	Custom
}
