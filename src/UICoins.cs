/*
 * Shows the saved coin count in a label: Start writes the current value and each coins update
 * rewrites it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin label; follows SaveData.OnCoinsUpdated until the game quits.
/// </summary>
public class UICoins : MonoBehaviour {
	private static UICoins instance;

	public Text txtCoins;

	void Awake() {
		instance = this;
		SaveData.OnCoinsUpdated += OnCoinsUpdated;
	}

	void Start() {
		txtCoins.text = SaveData.coins.ToString();
	}

	void OnDestroy() {
		SaveData.OnCoinsUpdated -= OnCoinsUpdated;
	}

	private void OnCoinsUpdated(int _coins) {
		txtCoins.text = _coins.ToString();
	}

	/// <summary>
	/// Unsubscribes the woken instance's handler, and does nothing if no instance has woken yet.
	/// </summary>
	public static void OnQuit() {
		if(instance != null) {
			SaveData.OnCoinsUpdated -= instance.OnCoinsUpdated;
		}
	}
}
