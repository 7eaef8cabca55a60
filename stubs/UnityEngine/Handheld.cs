// Stand-in for the Unity engine: Handheld (device functions; there is no device activity indicator)
namespace UnityEngine
{
	public static class Handheld
	{
		public static void StopActivityIndicator()
		{
		}
	}
}
