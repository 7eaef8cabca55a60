// Stand-in for the Unity engine: UI GridLayoutGroup (layout settings kept, nothing is laid out)
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class GridLayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing = Vector2.zero;
	}
}
