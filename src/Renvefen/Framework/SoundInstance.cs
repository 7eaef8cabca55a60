using System.Collections;
using UnityEngine;

namespace Renvefen.Framework
{
	/// <summary>
	/// One pooled voice over an AudioSource; a SoundHandle reaches it while the ids match.
	/// </summary>
	public class SoundInstance : MonoBehaviour
	{
		private const float fadeTime = 0.3f;

		/// <summary>
		/// Id of the handle that owns this instance; a new handle stamps its own id.
		/// </summary>
		internal int m_Id;

		private AudioSource m_Source;
		private float m_Volume = 1f;
		private float m_ScriptingVolume = 1f;
		private float m_Fade = 1f;
		private Coroutine m_FadeRoutine;

		public bool isPlaying
		{
			get { return m_Source.isPlaying; }
		}

		public bool isLoop
		{
			get { return m_Source.loop; }
		}

		/// <summary>
		/// Volume set by code, on top of the volume authored for the sound.
		/// </summary>
		public float scriptingVolume
		{
			get { return m_ScriptingVolume; }
			set
			{
				m_ScriptingVolume = value;
				UpdateVolume();
			}
		}

		void Awake()
		{
			m_Source = GetComponent<AudioSource>();
		}

		internal void Setup(AudioClip clip, bool loop, float volume)
		{
			m_Source.clip = clip;
			m_Source.loop = loop;
			m_Volume = volume;
			m_ScriptingVolume = 1f;
		}

		public void Play()
		{
			StopFade();
			m_Fade = 1f;
			UpdateVolume();
			m_Source.Play();
		}

		/// <summary>
		/// AsAuthored stops at once; ForceFade fades out first. A stopped instance is deactivated
		/// until it is played again.
		/// </summary>
		public void Stop(SoundStopMode mode)
		{
			StopFade();
			if (mode == SoundStopMode.ForceFade && m_Source.isPlaying && gameObject.activeInHierarchy)
			{
				m_FadeRoutine = StartCoroutine(FadeOut());
			}
			else
			{
				m_Source.Stop();
				gameObject.SetActive(false);
			}
		}

		IEnumerator FadeOut()
		{
			while (m_Fade > 0f)
			{
				m_Fade = Mathf.Max(0f, m_Fade - Time.deltaTime / fadeTime);
				UpdateVolume();
				yield return null;
			}
			m_FadeRoutine = null;
			m_Source.Stop();
			gameObject.SetActive(false);
		}

		void StopFade()
		{
			if (m_FadeRoutine != null)
			{
				StopCoroutine(m_FadeRoutine);
				m_FadeRoutine = null;
			}
		}

		void UpdateVolume()
		{
			m_Source.volume = m_Volume * m_ScriptingVolume * m_Fade;
		}
	}
}
