/*
 * Calls Reset on a referenced ResettableTask when entered and succeeds at once, undoing that
 * step's effect.
 */
using UnityEngine;

public class ResetResettableTask : AbstractTask
{
    [SerializeField]
    private ResettableTask _task;

    protected override void OnEnter()
    {
        base.OnEnter();

        _task.Reset();
    }

    protected override TaskResult OnUpdate()
    {
        return TaskResult.Success;
    }
}
