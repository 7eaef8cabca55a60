// Stand-in for the Unity engine: UI ScrollRect (scroll position and velocity kept, nothing scrolls)
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public float horizontalNormalizedPosition;
		public float verticalNormalizedPosition;
		public Vector2 velocity;
	}
}
