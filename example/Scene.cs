using UnityEngine;

public static partial class Example {
	/// <summary>
	/// Builds the scene, loads it, runs the frames and quits as the player does.
	/// </summary>
	public static void Run(string dataPath, int frames) {
		Host.Reset(dataPath);
		Host.LoadScene();
		Host.Run(frames);
		Host.Quit();
	}
}
