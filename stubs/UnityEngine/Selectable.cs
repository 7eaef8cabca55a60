// Stand-in for the Unity engine: UI Selectable, the base of Button, Slider and InputField
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		/// <summary>There is no event system that would keep the selection.</summary>
		public void Select()
		{
		}
	}
}
