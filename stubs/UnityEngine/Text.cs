// Stand-in for the Unity engine: UI Text (keeps its string)
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
	}
}
