// Stand-in for the Unity engine: UI Shadow and Outline text effects (colour kept; nothing draws)
namespace UnityEngine.UI
{
	public class Shadow : MonoBehaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
	}

	public class Outline : Shadow
	{
	}
}
