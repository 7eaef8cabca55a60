using System.Collections.Generic;
using UnityEngine;
using Renvefen.Framework;

/// <summary>
/// Plays the clip set for a sound through pooled SoundInstance objects.
/// </summary>
public class SoundPlayer : MonoBehaviour {
	[System.Serializable]
	public class SoundEntry {
		public ESound sound;
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
	}

	public static SoundPlayer Instance { get; private set; }

	public SoundEntry[] sounds;

	private List<SoundInstance> m_Pool = new List<SoundInstance>();
	private int m_LastId;

	void Awake() {
		Instance = this;
	}

	public SoundHandle Play(ESound _sound) {
		return Play(_sound, transform.position);
	}

	/// <summary>
	/// Returns an empty handle, which controls nothing, when sounds are off or the sound has no
	/// clip.
	/// </summary>
	public SoundHandle Play(ESound _sound, Vector3 _position) {
		SoundHandle handle = new SoundHandle();
		if(!Options.playSounds) {
			return handle;
		}
		SoundEntry entry = FindEntry(_sound);
		if(entry == null || entry.clip == null) {
			Debug.LogWarning("SoundPlayer: no clip for " + _sound);
			return handle;
		}

		SoundInstance instance = GetFreeInstance();
		instance.transform.position = _position;
		instance.Setup(entry.clip, entry.loop, entry.volume);

		handle.m_Id = ++m_LastId;
		handle.AddInstance(instance);
		handle.Play();
		return handle;
	}

	private SoundEntry FindEntry(ESound _sound) {
		for(int i = 0; i < sounds.Length; i++) {
			if(sounds[i].sound == _sound) {
				return sounds[i];
			}
		}
		return null;
	}

	/// <summary>
	/// An instance is free once it is stopped (inactive) or has finished playing.
	/// </summary>
	private SoundInstance GetFreeInstance() {
		for(int i = 0; i < m_Pool.Count; i++) {
			if(!m_Pool[i].gameObject.activeSelf || !m_Pool[i].isPlaying) {
				return m_Pool[i];
			}
		}
		GameObject obj = new GameObject("SoundInstance");
		obj.transform.SetParent(transform, false);
		obj.AddComponent<AudioSource>();
		SoundInstance instance = obj.AddComponent<SoundInstance>();
		m_Pool.Add(instance);
		return instance;
	}
}
