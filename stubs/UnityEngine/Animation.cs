// Stand-in for the Unity engine: legacy Animation, AnimationState and AnimationClip (time kept; nothing animates)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Play starts one state and stops the others. A state plays until its time, running at its
	/// speed with Time.time, reaches the clip's length (no looping). The clips added are kept
	/// through Instantiate; a copy starts stopped.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_States = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get { return m_States.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get { return m_States.Exists(s => s.isPlaying); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState(clip, newName));
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState other in m_States)
				other.Stop();
			state.Start();
			return true;
		}

		/// <summary>Would pose the object at the states' current times; there is no pose to set.</summary>
		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.GetEnumerator();
		}
	}

	[Serializable]
	public sealed class AnimationState
	{
		private string m_Name;
		private AnimationClip m_Clip;
		[NonSerialized] private float m_Speed = 1f;
		[NonSerialized] private float m_Time;
		[NonSerialized] private float m_StartedAt;
		[NonSerialized] private bool m_Playing;

		private AnimationState()
		{
		}

		internal AnimationState(AnimationClip clip, string name)
		{
			m_Clip = clip;
			m_Name = name;
		}

		public string name
		{
			get { return m_Name; }
		}

		public float length
		{
			get { return m_Clip.length; }
		}

		public float time
		{
			get { return m_Playing ? m_Time + (Time.time - m_StartedAt) * m_Speed : m_Time; }
			set
			{
				m_Time = value;
				m_StartedAt = Time.time;
			}
		}

		public float speed
		{
			get { return m_Speed; }
			set
			{
				time = time;
				m_Speed = value;
			}
		}

		internal bool isPlaying
		{
			get { return m_Playing && time < length; }
		}

		internal void Start()
		{
			m_Playing = true;
			time = 0f;
		}

		internal void Stop()
		{
			m_Playing = false;
			m_Time = 0f;
		}
	}

	/// <summary>An animation asset; the host makes one with new and sets its length in seconds.</summary>
	public class AnimationClip : Object
	{
		public float length;
	}
}
