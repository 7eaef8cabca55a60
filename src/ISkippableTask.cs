/// <summary>
/// A task that reports through ShouldBeSkipped whether to skip it.
/// </summary>
public interface ISkippableTask {
	bool ShouldBeSkipped { get; }
}
