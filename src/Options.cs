/*
 * The sound flag starts on, Init reads it from PlayerPrefs, and the setter saves every change at
 * once.
 */
using UnityEngine;

/// <summary>
/// Player settings kept in PlayerPrefs.
/// </summary>
public static class Options {
	private const string keyPlaySounds = "play_sounds";

	private static bool m_PlaySounds = true;

	public static bool playSounds {
		get { return m_PlaySounds; }
		set {
			m_PlaySounds = value;
			PlayerPrefs.SetInt(keyPlaySounds, value ? 1 : 0);
		}
	}

	public static void Init() {
		m_PlaySounds = PlayerPrefs.GetInt(keyPlaySounds, 1) == 1;
	}
}
