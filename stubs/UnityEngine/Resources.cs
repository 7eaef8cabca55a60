// Stand-in for the Unity engine: Resources
namespace UnityEngine
{
	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
