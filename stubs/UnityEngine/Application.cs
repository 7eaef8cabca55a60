// Stand-in for the Unity engine: Application
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string s_PersistentDataPath;

		/// <summary>Set by the host; "1.0" after Host.Reset.</summary>
		public static string version { get; set; } = "1.0";

		public static bool isEditor { get { return Host.isEditor; } }

		/// <summary>Set by Host.Reset; a folder under the temp directory before that.</summary>
		public static string persistentDataPath
		{
			get { return s_PersistentDataPath ?? Path.Combine(Path.GetTempPath(), "UnityEngineStandIn"); }
			internal set { s_PersistentDataPath = value; }
		}
	}
}
