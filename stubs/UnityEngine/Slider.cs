// Stand-in for the Unity engine: UI Slider (value kept within its default range 0..1)
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		private float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}
}
