// Stand-in for the Unity engine: Collider and BoxCollider (boxes only take part in Physics.Raycast)
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}
}
