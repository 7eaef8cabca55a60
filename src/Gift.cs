using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A holiday gift, shown only while its gift time is on.
/// </summary>
public class Gift : MonoBehaviour {
	public GiftTime time;

	/// <summary>
	/// Looks through the whole scene, inactive objects included, since hidden gifts never wake.
	/// </summary>
	public static void UpdateGifts(GiftTime _time) {
		List<GameObject> rootObjects = new List<GameObject>();
		SceneManager.GetActiveScene().GetRootGameObjects(rootObjects);
		for(int i = 0; i < rootObjects.Count; i++) {
			Gift[] gifts = rootObjects[i].GetComponentsInChildren<Gift>(true);
			for(int j = 0; j < gifts.Length; j++) {
				gifts[j].gameObject.SetActive(_time != GiftTime.none && gifts[j].time == _time);
			}
		}
	}
}
