using System;
using System.IO;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		string dataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "save");
		Directory.CreateDirectory(dataPath);
		Example.Run(dataPath, 300);
		// Exit code is 1 if the host counted any exception during the run, else 0.
		return Host.exceptions == 0 ? 0 : 1;
	}
}
