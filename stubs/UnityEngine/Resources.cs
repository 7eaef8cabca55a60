// Stand-in for the Unity engine: Resources (Load reads <path>.txt from the Resources folder beside the assemblies)
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>A TextAsset with the text of Resources/&lt;path&gt;.txt, the only asset the scripts load by name.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return new TextAsset(File.ReadAllText(file)) as T;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
