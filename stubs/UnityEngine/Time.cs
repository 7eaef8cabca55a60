// Stand-in for the Unity engine: Time (advanced by Host.Step)
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)s_Time; } }
		// No time scale here: unscaled time runs with time.
		public static float unscaledTime { get { return (float)s_Time; } }
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			s_Time = 0.0;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}
}
