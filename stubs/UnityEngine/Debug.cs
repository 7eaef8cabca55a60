// Stand-in for the Unity engine: Debug (everything goes to the console)
using System;

namespace UnityEngine
{
	/// <summary>
	/// Every level goes to standard output with a text prefix, where Unity marks a log type
	/// instead.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(ToText(message)); }

		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + ToText(message)); }

		public static void LogError(object message) { Console.Out.WriteLine("Error: " + ToText(message)); }

		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

		public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }

		static string ToText(object message) { return message != null ? message.ToString() : "Null"; }
	}
}
