// Stand-in for the Unity engine: UI Image (keeps its sprite)
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
	}
}
