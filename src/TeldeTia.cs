using UnityEngine;

public static class TeldeTia {
	/// <summary>
	/// Sets the object and every object below it active or inactive.
	/// </summary>
	public static void SetActiveRecursively(GameObject _obj, bool _active) {
		_obj.SetActive(_active);
		for(int i = 0; i < _obj.transform.childCount; i++) {
			SetActiveRecursively(_obj.transform.GetChild(i).gameObject, _active);
		}
	}
}
