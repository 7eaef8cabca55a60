// Stand-in for the Unity engine: the host that loads the scene, runs frames and sends the messages
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the stand-in engine: the host builds objects, calls LoadScene, then Step per frame.
	/// Messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause,
	/// OnApplicationQuit) are found by reflection on the component's class and its bases, any visibility.
	/// </summary>
	public static class Host
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Component> s_Components = new List<Component>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static bool s_InStep;
		static bool s_InEndOfFrame;

		/// <summary>True after LoadScene until the next Reset.</summary>
		public static bool loaded { get; private set; }

		/// <summary>Exceptions thrown by messages and coroutines (caught and logged).</summary>
		public static int exceptions;

		public static bool isEditor;

		public static void Reset(string dataPath)
		{
			foreach (GameObject go in s_Objects) go.m_Destroyed = true;
			foreach (Component c in s_Components) c.m_Destroyed = true;
			s_Objects.Clear();
			s_Components.Clear();
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_InStep = false;
			s_InEndOfFrame = false;
			loaded = false;
			exceptions = 0;
			isEditor = false;
			Time.Reset();
			Input.Reset();
			// The screen size and version are fixed here, where Unity takes them from the display
			// and the player settings.
			Screen.width = 1280;
			Screen.height = 720;
			Application.version = "1.0";
			Application.persistentDataPath = dataPath;
			PlayerPrefs.Unload();
		}

		static readonly Dictionary<FieldInfo, object> s_FirstValues = new Dictionary<FieldInfo, object>();

		/// <summary>
		/// Sets the static fields of the scripts' assemblies back to their first values, as the engine
		/// reloads the scripts before each play. The first call notes those values, so it must come
		/// before the scripts run; a collection starts empty again, an array as it first was.
		/// </summary>
		public static void ReloadScripts(params Assembly[] assemblies)
		{
			foreach (Assembly assembly in assemblies)
			{
				foreach (Type type in assembly.GetTypes())
				{
					if (type.ContainsGenericParameters) continue;
					// The runtime runs each static constructor at most once, so later calls
					// restore the noted values instead of running the initializers again as
					// Unity's script reload does.
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsLiteral || f.IsInitOnly) continue;
						if (!s_FirstValues.TryGetValue(f, out object first))
						{
							s_FirstValues[f] = f.GetValue(null);
							continue;
						}
						if (first is Array array) first = array.Clone();
						else if (first != null && !(first is Delegate) && !(first is string) && !first.GetType().IsValueType) first = Activator.CreateInstance(first.GetType());
						f.SetValue(null, first);
					}
				}
			}
		}

		/// <summary>Marks a host-built hierarchy as a template: never awakened, not part of the scene.</summary>
		public static void MakePrefab(GameObject prefab)
		{
			prefab.m_PrefabRoot = true;
		}

		public static void SetPointer(Vector2 screenPos, bool pressed) { Input.SetPointer(screenPos, pressed); }

		public static void PressKey(KeyCode key) { Input.PressKey(key); }

		/// <summary>Awakens every active scene object: Awake then OnEnable per component, parent before children.</summary>
		public static void LoadScene()
		{
			loaded = true;
			foreach (GameObject go in SceneRoots())
				if (go.activeInHierarchy) Activate(go);
		}

		public static void Run(int frames, float dt = 1f / 60f)
		{
			for (int i = 0; i < frames; i++) Step(dt);
		}

		public static void Step(float deltaTime = 1f / 60f)
		{
			s_InStep = true;
			Time.deltaTime = deltaTime;
			Time.unscaledDeltaTime = deltaTime;
			Time.s_Time += deltaTime;
			Time.frameCount++;
			try
			{
				foreach (Component c in s_Components.ToArray())
				{
					if (!c.m_Started && c.m_Awoken && Runs(c))
					{
						c.m_Started = true;
						object r = Send(c, "Start");
						if (r is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
					}
				}
				foreach (Component c in s_Components.ToArray())
					if (c.m_Started && Runs(c)) Send(c, "Update");
				foreach (Coroutine co in s_Coroutines.ToArray())
				{
					if (co.m_Done) continue;
					bool ready = co.m_Wait == Coroutine.Wait.NextFrame && Time.frameCount >= co.m_ResumeFrame
						|| co.m_Wait == Coroutine.Wait.Seconds && Time.frameCount >= co.m_ResumeFrame && Time.s_Time + 1e-6 >= co.m_ResumeTime;
					if (ready) Advance(co);
				}
				foreach (Component c in s_Components.ToArray())
					if (c.m_Started && Runs(c)) Send(c, "LateUpdate");
				s_InEndOfFrame = true;
				foreach (Coroutine co in s_Coroutines.ToArray())
					if (!co.m_Done && co.m_Wait == Coroutine.Wait.EndOfFrame && Time.frameCount >= co.m_ResumeFrame) Advance(co);
				s_InEndOfFrame = false;
				while (s_DestroyQueue.Count > 0)
				{
					Object obj = s_DestroyQueue[0];
					s_DestroyQueue.RemoveAt(0);
					DestroyNow(obj);
				}
			}
			finally
			{
				s_InStep = false;
				s_InEndOfFrame = false;
				Input.EndFrame();
			}
		}

		public static void Quit()
		{
			foreach (Component c in s_Components.ToArray())
				if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnApplicationQuit");
		}

		public static void Pause(bool paused)
		{
			foreach (Component c in s_Components.ToArray())
				if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnApplicationPause", paused);
		}

		// ---- objects and the scene ----

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static void Register(Component c) { s_Components.Add(c); }

		/// <summary>Live objects of the scene (not prefabs), in creation order.</summary>
		internal static List<GameObject> SceneObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && !go.isPrefab) list.Add(go);
			return list;
		}

		internal static List<GameObject> SceneRoots()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_PrefabRoot) list.Add(go);
			return list;
		}

		/// <summary>Enabled, on an active scene object, not destroyed.</summary>
		static bool Runs(Component c)
		{
			return !c.m_Destroyed && c.isEnabled && c.m_GameObject.activeInHierarchy && !c.m_GameObject.isPrefab;
		}

		/// <summary>After SetActive or SetParent: sends the messages for a change of activeInHierarchy.</summary>
		internal static void OnActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (!loaded || now == wasActive || go.isPrefab) return;
			if (now) Activate(go);
			else Deactivate(go);
		}

		/// <summary>Awake (first time) and OnEnable for the object and its active children.</summary>
		internal static void Activate(GameObject go)
		{
			if (!loaded || go.m_Destroyed || go.isPrefab) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || c is Transform || !go.activeInHierarchy) continue;
				if (!c.m_Awoken)
				{
					c.m_Awoken = true;
					Send(c, "Awake");
				}
				if (!c.m_Destroyed && c.isEnabled && !c.m_OnEnableCalled && go.activeInHierarchy)
				{
					c.m_OnEnableCalled = true;
					Send(c, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf && go.activeInHierarchy) Activate(child.m_GameObject);
		}

		/// <summary>OnDisable for the object and its children; their coroutines stop.</summary>
		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb) StopAllCoroutines(mb);
				if (c.m_OnEnableCalled)
				{
					c.m_OnEnableCalled = false;
					Send(c, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				Deactivate(child.m_GameObject);
		}

		internal static void OnComponentAdded(Component c)
		{
			if (loaded && c.m_GameObject.activeInHierarchy && !c.m_GameObject.isPrefab)
			{
				c.m_Awoken = true;
				Send(c, "Awake");
				if (!c.m_Destroyed && c.isEnabled && c.m_GameObject.activeInHierarchy && !c.m_OnEnableCalled)
				{
					c.m_OnEnableCalled = true;
					Send(c, "OnEnable");
				}
			}
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			if (!loaded || b.m_Destroyed || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy || b.m_GameObject.isPrefab) return;
			if (b.m_Enabled && b.m_Awoken && !b.m_OnEnableCalled)
			{
				b.m_OnEnableCalled = true;
				Send(b, "OnEnable");
			}
			else if (!b.m_Enabled && b.m_OnEnableCalled)
			{
				b.m_OnEnableCalled = false;
				Send(b, "OnDisable");
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj)
		{
			if (!s_InStep) DestroyNow(obj);
			else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				if (loaded && go.activeInHierarchy && !go.isPrefab) Deactivate(go);
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
				Transform t = go.transform;
				if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components)
					{
						if (c is MonoBehaviour mb) StopAllCoroutines(mb);
						c.m_Destroyed = true;
						s_Components.Remove(c);
					}
					g.m_Destroyed = true;
					s_Objects.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				// A Transform is left in place with no message, where Unity logs an error that
				// destroying it is not permitted.
				if (c is Transform) return;
				if (c.m_OnEnableCalled)
				{
					c.m_OnEnableCalled = false;
					Send(c, "OnDisable");
				}
				if (c.m_Awoken) Send(c, "OnDestroy");
				if (c is MonoBehaviour mb) StopAllCoroutines(mb);
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
				s_Components.Remove(c);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.m_Children)
				Collect(child.m_GameObject, all);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
		{
			if (co == null || co.m_Owner != owner) return;
			co.m_Done = true;
			s_Coroutines.Remove(co);
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (co.m_Owner == owner) StopCoroutine(owner, co);
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (co.m_Done) return;
			if (!more)
			{
				co.m_Done = true;
				s_Coroutines.Remove(co);
				return;
			}
			object y = co.m_Routine.Current;
			if (y is WaitForSeconds ws)
			{
				co.m_Wait = Coroutine.Wait.Seconds;
				co.m_ResumeFrame = Time.frameCount + 1;
				co.m_ResumeTime = Time.s_Time + ws.m_Seconds;
			}
			else if (y is WaitForEndOfFrame)
			{
				co.m_Wait = Coroutine.Wait.EndOfFrame;
				co.m_ResumeFrame = s_InStep && !s_InEndOfFrame ? Time.frameCount : Time.frameCount + 1;
			}
			else
			{
				// Every other yield value waits one frame. This includes a yielded Coroutine or
				// IEnumerator, which in Unity holds this coroutine until that one finishes.
				co.m_Wait = Coroutine.Wait.NextFrame;
				co.m_ResumeFrame = Time.frameCount + 1;
			}
		}

		// ---- messages ----

		internal static object Send(Component c, string message, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), message, args.Length);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			return null;
		}

		static MethodInfo FindMethod(Type type, string message, int argCount)
		{
			if (s_Methods.TryGetValue((type, message), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == message && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			s_Methods[(type, message)] = found;
			return found;
		}

		internal static void Report(Exception e)
		{
			exceptions++;
			Debug.LogException(e);
		}
	}
}
