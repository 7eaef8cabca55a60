// Stand-in for the Unity engine: SceneManager and Scene (one scene: what the host built)
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		/// <summary>Host-built objects without parent that are not prefabs, and instantiated roots.</summary>
		public void GetRootGameObjects(List<GameObject> rootGameObjects)
		{
			rootGameObjects.Clear();
			rootGameObjects.AddRange(Host.SceneRoots());
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(); }
	}
}
