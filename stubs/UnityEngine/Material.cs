// Stand-in for the Unity engine: Material (a named asset)
namespace UnityEngine
{
	public class Material : Object
	{
	}
}
