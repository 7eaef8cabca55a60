// Stand-in for the Unity engine: AudioSource (playback state kept against Time.time; nothing sounds)
using System;

namespace UnityEngine
{
	/// <summary>
	/// Play starts the clip; it plays until Stop, or, when not looping, until its length has passed
	/// in Time.time. A one-shot keeps isPlaying true for its clip's length.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;

		[NonSerialized] private bool m_Playing;
		[NonSerialized] private float m_StartedAt;
		[NonSerialized] private float m_OneShotEnd;

		public bool isPlaying
		{
			get
			{
				if (Time.time < m_OneShotEnd)
					return true;
				return m_Playing && clip != null && (loop || Time.time - m_StartedAt < clip.length);
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_StartedAt = Time.time;
		}

		public void Stop()
		{
			m_Playing = false;
			m_OneShotEnd = 0f;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				m_OneShotEnd = Mathf.Max(m_OneShotEnd, Time.time + clip.length);
		}
	}
}
