/// <summary>
/// Camera modes: free for the overview, enter for a click target's camera.
/// </summary>
public enum CamMode {
	free,
	enter
}
