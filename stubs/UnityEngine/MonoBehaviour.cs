// Stand-in for the Unity engine: MonoBehaviour (script component with coroutines)
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Host.StopCoroutine(this, routine);
		}
	}
}
