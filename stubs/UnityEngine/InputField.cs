// Stand-in for the Unity engine: UI InputField (keeps its text and shows it through textComponent)
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public Text textComponent;
		public int selectionAnchorPosition;
		public int selectionFocusPosition;
		private string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set
			{
				m_Text = value ?? "";
				if (textComponent != null)
					textComponent.text = m_Text;
			}
		}
	}
}
