using UnityEngine;

/// <summary>
/// The ambient loop, played while the game runs and sounds are on.
/// </summary>
public class AtmoSoundPlayer : MonoBehaviour {
	private static AtmoSoundPlayer instance;

	private AudioSource m_Source;

	void Awake() {
		instance = this;
		m_Source = GetComponent<AudioSource>();
	}

	public static void SetEnabled(bool _enabled) {
		AudioSource source = instance.m_Source;
		if(_enabled && Options.playSounds) {
			source.loop = true;
			if(!source.isPlaying) {
				source.Play();
			}
		} else {
			source.Stop();
		}
	}
}
