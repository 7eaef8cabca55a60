using UnityEngine;

namespace Renvefen.Framework
{
	/// <summary>
	/// handle to control instances of a sound
	/// </summary>
	public struct SoundHandle
	{
		/// <summary>
		/// Generation id shared with its instances; 0 marks a default or unassigned handle, which
		/// makes every instance lookup fail.
		/// </summary>
		internal int m_Id;

		/// <summary>
		/// Number of slots filled by AddInstance, at most 3, so m_E3 is never reached through it.
		/// </summary>
		private int m_Count;

		private SoundInstance m_E0;

		private SoundInstance m_E1;

		private SoundInstance m_E2;

		private SoundInstance m_E3;

		/// <summary>
		/// true if at least one instance is playing
		/// </summary>
		public bool isPlaying
		{
			get
			{
				for (var i = 0; i < m_Count; i++)
				{
					if (TryGetInstance(i, out var value))
					{
						if (value.isPlaying)
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// true if at least one instance is looping
		/// </summary>
		public bool isLoop
		{
			get
			{
				for (var i = 0; i < m_Count; i++)
				{
					if (TryGetInstance(i, out var value))
					{
						if (value.isLoop)
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// play sound
		/// </summary>
		public void Play()
		{
			for (var i = 0; i < m_Count; i++)
			{
				if (TryGetInstance(i, out var value))
				{
					// Reactivate before Play, since a pooled instance may have been deactivated
					// when it was recycled.
					if (value.gameObject.activeSelf == false)
					{
						value.gameObject.SetActive(true);
					}

					value.Play();
				}
			}
		}

		/// <summary>
		/// stop sound
		/// </summary>
		/// <param name="mode">as authored or forced fade</param>
		public void Stop(SoundStopMode mode = SoundStopMode.AsAuthored)
		{
			for (var i = 0; i < m_Count; i++)
			{
				if (TryGetInstance(i, out var value))
				{
					value.Stop(mode);
				}
			}
		}

		/// <summary>
		/// set the position of all instances
		/// </summary>
		/// <param name="position">position</param>
		public void SetPosition(Vector3 position)
		{
			for (var i = 0; i < m_Count; i++)
			{
				if (TryGetInstance(i, out var value))
				{
					value.transform.position = position;
				}
			}
		}

		/// <summary>
		/// set the position and rotation of all instances
		/// </summary>
		/// <param name="position">position</param>
		/// <param name="rotation">rotation</param>
		public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
		{
			for (var i = 0; i < m_Count; i++)
			{
				if (TryGetInstance(i, out var value))
				{
					value.transform.SetPositionAndRotation(position, rotation);
				}
			}
		}

		/// <summary>
		/// set the volume of all instances
		/// </summary>
		/// <param name="volume">volume</param>
		public void SetVolume(float volume)
		{
			// Out-of-range input is clamped, so for example 1.5 becomes 1 and -0.2 becomes 0.
			volume = Mathf.Clamp01(volume);

			for (var i = 0; i < m_Count; i++)
			{
				if (TryGetInstance(i, out var value))
				{
					value.scriptingVolume = volume;
				}
			}
		}

		/// <summary>
		/// reparent all instances
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="worldPositionStays">if needed keep world position</param>
		public void SetParent(Transform parent, bool worldPositionStays = false)
		{
			for (var i = 0; i < m_Count; i++)
			{
				if (TryGetInstance(i, out var value))
				{
					value.transform.SetParent(parent, worldPositionStays);
					// Without keeping the world position, the instance snaps onto the new parent's
					// origin.
					if (worldPositionStays == false)
					{
						ZzzTransform.MakeLocalIdentity(value.transform);
					}
				}
			}
		}

		bool TryGetInstance(int index, out SoundInstance value)
		{
			value = null;

			// A default-constructed handle has id 0 and controls nothing.
			if (m_Id == 0)
			{
				return false;
			}

			switch (index)
			{
				case 0: value = m_E0; break;
				case 1: value = m_E1; break;
				case 2: value = m_E2; break;
				case 3: value = m_E3; break;
			}

			if (value != null)
			{
				// A recycled instance carries a different id, so a stale handle stops affecting it
				// once the pool reuses it.
				if (value.m_Id != m_Id)
				{
					// invalid
					value = null;
				}
			}

			return value != null;
		}

		internal bool AddInstance(SoundInstance instance)
		{
			if (m_Count >= 3)
			{
				return false;
			}

			switch (m_Count)
			{
				case 0: m_E0 = instance; break;
				case 1: m_E1 = instance; break;
				case 2: m_E2 = instance; break;
				case 3:	m_E3 = instance; break;
			}

			m_Count += 1;

			// A null instance still takes up a slot and raises m_Count; lookups of that slot
			// simply fail.
			if (instance != null)
			{
				// Stamping the handle's id onto the instance links the two; later id mismatches
				// mark that slot as stale.
				instance.m_Id = m_Id;
			}

			// The return value reports whether room remains, so adding the third instance returns
			// false even though it was stored.
			return m_Count < 3;
		}
	}
}
