using UnityEngine;

/// <summary>
/// An object that is shown only in its season.
/// </summary>
public class SeasonalObject : MonoBehaviour {
	public Season season;

	public void SetSeason(Season _season) {
		gameObject.SetActive(_season == season);
	}
}
