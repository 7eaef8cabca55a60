// Stand-in for the Unity engine: OcclusionPortal (open state kept; nothing is culled)
namespace UnityEngine
{
	public sealed class OcclusionPortal : Component
	{
		public bool open = true;
	}
}
