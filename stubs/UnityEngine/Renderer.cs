// Stand-in for the Unity engine: Renderer and MeshRenderer (materials kept; nothing draws)
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class MeshRenderer : Renderer
	{
	}
}
