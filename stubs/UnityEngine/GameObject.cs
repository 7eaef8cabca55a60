// Stand-in for the Unity engine: GameObject
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_PrefabRoot;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.Register(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		/// <summary>True for a prefab made by Host.MakePrefab and everything below it.</summary>
		internal bool isPrefab
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
					if (t.m_GameObject.m_PrefabRoot) return true;
				return false;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Host.OnActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
				return ReplaceTransform(componentType);
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			// For an abstract componentType, Activator.CreateInstance throws here. Unity logs an
			// error and returns null instead.
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Host.OnComponentAdded(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (!(c is Transform)) Host.Register(c);
		}

		/// <summary>A UI object swaps its Transform for a RectTransform.</summary>
		internal Transform ReplaceTransform(Type transformType)
		{
			Transform old = transform;
			if (old.GetType() == transformType) return old;
			var t = (Transform)Activator.CreateInstance(transformType, true);
			t.m_GameObject = this;
			t.CopyFrom(old);
			t.m_Parent = old.m_Parent;
			if (t.m_Parent != null) t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
			t.m_Children.AddRange(old.m_Children);
			foreach (Transform child in t.m_Children) child.m_Parent = t;
			old.m_Children.Clear();
			old.m_Destroyed = true;
			m_Components[0] = t;
			return t;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var result = new List<T>();
			Collect(this, includeInactive, result, true);
			return result.Count > 0 ? result[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var result = new List<T>();
			Collect(this, includeInactive, result, false);
			return result.ToArray();
		}

		/// <summary>Depth first, the object itself first; an inactive object hides its subtree unless includeInactive.</summary>
		static bool Collect<T>(GameObject go, bool includeInactive, List<T> result, bool firstOnly)
		{
			if (!includeInactive && !go.activeInHierarchy) return false;
			foreach (Component c in go.m_Components)
			{
				if (c is T t)
				{
					result.Add(t);
					if (firstOnly) return true;
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (Collect(child.m_GameObject, includeInactive, result, firstOnly)) return true;
			return false;
		}

		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (Transform t = transform; t != null; t = t.m_Parent)
			{
				if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
				T c = t.m_GameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}
}
