// Stand-in for the Unity engine: Animator (keeps its parameters; nothing animates)
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;

		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			m_Bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return m_Bools.TryGetValue(name, out value) && value;
		}
	}

	/// <summary>The animator's controller asset; the host makes one with new.</summary>
	public class RuntimeAnimatorController : Object
	{
	}

	/// <summary>Handed to StateMachineBehaviour messages.</summary>
	public struct AnimatorStateInfo
	{
	}
}
