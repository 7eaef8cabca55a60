using UnityEngine;

/// <summary>
/// The vet; its icon is shown in the clipboard's popups.
/// </summary>
public class Professor : MonoBehaviour {
	public Sprite icon;
}
