/*
 * Skippable task base whose subclasses report HasCompleted; ShouldBeSkipped is true unless
 * overridden.
 */
using UnityEngine;

public abstract class AwaitableTask : AbstractTask, ISkippableTask
{
    public abstract bool HasCompleted { get; }

    public virtual bool ShouldBeSkipped
    {
        get
        {
            return true;
        }
    }
}
