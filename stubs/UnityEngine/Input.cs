// Stand-in for the Unity engine: Input (the pointer and keys the host sets)
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Vector3 s_MousePosition;
		static bool s_Pressed;
		static bool s_Down;
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_MousePosition; } }

		/// <summary>
		/// Only button 0 can be pressed here, where Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_Pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

		internal static void SetPointer(Vector2 position, bool pressed)
		{
			s_MousePosition = new Vector3(position.x, position.y, 0f);
			if (pressed && !s_Pressed) s_Down = true;
			s_Pressed = pressed;
		}

		internal static void PressKey(KeyCode key) { s_KeysDown.Add(key); }

		internal static void EndFrame()
		{
			s_Down = false;
			s_KeysDown.Clear();
		}

		internal static void Reset()
		{
			s_MousePosition = Vector3.zero;
			s_Pressed = false;
			EndFrame();
		}
	}
}
