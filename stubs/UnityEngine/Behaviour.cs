// Stand-in for the Unity engine: Behaviour (a component that can be switched on and off)
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		/// <summary>Switching it on an active, loaded object sends OnEnable / OnDisable.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Host.OnEnabledChanged(this);
			}
		}

		internal override bool isEnabled { get { return m_Enabled; } }
	}
}
