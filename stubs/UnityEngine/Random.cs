// Stand-in for the Unity engine: Random
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static void InitState(int seed) { s_Random = new System.Random(seed); }

		/// <summary>min inclusive, max exclusive (min when max &lt;= min).</summary>
		public static int Range(int min, int max) { return max > min ? s_Random.Next(min, max) : min; }

		/// <summary>min and max inclusive.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static float value { get { return (float)(s_Random.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }
	}
}
