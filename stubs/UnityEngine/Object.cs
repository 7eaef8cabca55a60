// Stand-in for the Unity engine: Object (base of every engine object; == null is true once destroyed)
using System;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceID;

		readonly int m_InstanceID = ++s_NextInstanceID;
		string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value ?? ""; }

		public int GetInstanceID() { return m_InstanceID; }

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original, null, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Cloner.Instantiate(original, parent, worldPositionStays);
		}

		/// <summary>Destroys at the end of the current frame (at once outside a frame).</summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			// Outside Step this destroys at once; Unity always defers Destroy until after the
			// current Update loop.
			Host.ScheduleDestroy(obj);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.m_Destroyed;
			bool yNull = (object)y == null || y.m_Destroyed;
			if ((object)x == null || (object)y == null) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return (object)exists != null && !exists.m_Destroyed; }

		public override bool Equals(object other)
		{
			if (other == null) return m_Destroyed;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return m_InstanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}
}
