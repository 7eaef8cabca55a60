// Stand-in for the Unity engine: ParticleSystem (play state and emission rate kept; nothing simulates)
using System;

namespace UnityEngine
{
	/// <summary>Plays from Play until Stop.</summary>
	public class ParticleSystem : Component
	{
		private float m_RateOverTime = 10f;
		[NonSerialized] private bool m_Playing;

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		public void Play() { m_Playing = true; }

		public void Stop() { m_Playing = false; }

		public void Clear() { }

		public void Emit(int count) { }

		/// <summary>A view of the system's emission settings: setting through a copy changes the system.</summary>
		public struct EmissionModule
		{
			private ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system)
			{
				m_System = system;
			}

			public MinMaxCurve rateOverTime
			{
				get { return new MinMaxCurve(m_System.m_RateOverTime); }
				set { m_System.m_RateOverTime = value.constant; }
			}
		}

		public struct MinMaxCurve
		{
			public float constant;

			public MinMaxCurve(float constant)
			{
				this.constant = constant;
			}
		}
	}
}
