// Stand-in for the Unity engine: UnityEvent and UnityAction (a list of listeners)
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private List<UnityAction> m_Listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			m_Listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			m_Listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			m_Listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in m_Listeners.ToArray())
				call();
		}
	}
}
