// Stand-in for the Unity engine: Sprite (a named asset; the host makes one with new)
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
	}
}
