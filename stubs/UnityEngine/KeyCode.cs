// Stand-in for the Unity engine: KeyCode
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}
}
