// Stand-in for the Unity engine: Rigidbody (settings kept; no physics runs)
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}
