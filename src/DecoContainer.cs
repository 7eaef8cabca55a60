/*
 * Collects every DecoObject below this object, including inactive ones, so decorations can be
 * looked up by id or all reset to hidden.
 */
using UnityEngine;

public class DecoContainer : MonoBehaviour {
	private DecoObject[] objects;

	public void Init() {
		objects = GetComponentsInChildren<DecoObject>(true);
	}

	public DecoObject FindDeco(string _id) {
		// Linear search by exact id; returns null when no child matches. Init must have run first.
		for (int i = 0; i < objects.Length; ++i) {
			if (objects[i].id.Equals(_id)) {
				return objects[i];
			}
		}

		return null;
	}

	public void HideAll() {
		for (int i = 0; i < objects.Length; ++i) {
			objects[i].SetState(DecoState.standard);
		}
	}
}
