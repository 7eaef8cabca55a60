// Stand-in for the Unity engine: Mesh and MeshFilter (a mesh is only a named asset)
namespace UnityEngine
{
	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
