using System;
using UnityEngine;

/// <summary>
/// The player's hand: the pointer and the back key, set through the host, one frame a step.
/// </summary>
public static partial class Example {
	public static Vector2 ScreenPoint(Vector3 worldPos) {
		return camera.WorldToScreenPoint(worldPos);
	}

	public static void Tap(GameObject obj) {
		Tap(ScreenPoint(obj.transform.position));
	}

	public static void Tap(Vector2 pos) {
		Host.SetPointer(pos, true);
		Host.Step();
		Host.SetPointer(pos, false);
		Host.Step();
	}

	/// <summary>
	/// Presses at from, moves to to over the given frames, and releases there.
	/// </summary>
	public static void Drag(Vector2 from, Vector2 to, int frames = 4) {
		Host.SetPointer(from, true);
		Host.Step();
		for(int i = 1; i <= frames; i++) {
			Host.SetPointer(Vector2.Lerp(from, to, (float)i / frames), true);
			Host.Step();
		}
		Host.SetPointer(to, false);
		Host.Step();
	}

	public static void Back() {
		Host.PressKey(KeyCode.Escape);
		Host.Step();
	}

	/// <summary>
	/// Runs frames until the condition holds; false when it never did within the frames.
	/// </summary>
	public static bool RunUntil(Func<bool> condition, int maxFrames = 600) {
		for(int i = 0; i < maxFrames && !condition(); i++) {
			Host.Step();
		}
		return condition();
	}
}
