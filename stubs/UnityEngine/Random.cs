// Stand-in for the Unity engine: Random
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		/// <summary>min inclusive, max exclusive (min when max &lt;= min).</summary>
		public static int Range(int min, int max) { return max > min ? s_Random.Next(min, max) : min; }
	}
}
