/// <summary>
/// Task whose effect can be undone later through Reset, as ResetResettableTask does.
/// </summary>
public abstract class ResettableTask : AbstractTask
{
    public abstract void Reset();
}
