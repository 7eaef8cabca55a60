/// <summary>
/// Outcome of a task: still running, succeeded or failed.
/// </summary>
public enum TaskResult {
	Running,
	Success,
	Failure
}
