using UnityEngine;

/// <summary>
/// The care part of the scene: the shelf, whose drop zone is the waste bin for the dirt bucket.
/// </summary>
public static partial class Example {
	static partial void BuildCare() {
		Shelf shelf = Clickable(New<Shelf>("Shelf"), ClickTargetType.shelf, new Vector3(2f, 1.5f, 1f));
		shelf.transform.position = new Vector3(4.5f, 4f, 5f);
		shelf.camTargetEnter = CamTarget("CamShelf", shelf.gameObject, new Vector3(0f, 0f, -8f));
		shelf.dropzone = shelf.gameObject.AddComponent<DropZone>();
		shelf.dropzone.dropZoneType = DropZoneType.Shelf;
	}
}
