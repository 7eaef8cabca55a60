/*
 * Runs direct child tasks one after another. A child is entered when it becomes current, updated
 * until it returns Success, and then left before the next one is entered. _index holds the current
 * position and returns to 0 when the sequence is left.
 */
using System.Collections.Generic;

/**
https://docs.unrealengine.com/latest/INT/Engine/AI/BehaviorTrees/CompositeNodes/index.html#sequence
"It executes each child node in order, one by one, updating the child node until it returns either success or failure."
 **/
public class SequenceTask : AbstractTask
{
    protected int _index = 0;

    protected List<AbstractTask> _items = new List<AbstractTask>();

    protected override void OnInitialize()
    {
        base.OnInitialize();

        _index = 0;

        GetChildTasks(_items);
    }

    protected override void OnEnter()
    {
        base.OnEnter();

        if (_index < _items.Count)
        {
            _items[_index].EnterState();
        }
    }

    protected override void OnLeave()
    {
        base.OnLeave();

        if (_index < _items.Count)
        {
            _items[_index].LeaveState();
        }

        // Returning to 0 makes the next entry start again from the first child.
        _index = 0;
    }

    protected override TaskResult OnUpdate()
    {
        if (_items.Count == 0) return TaskResult.Success;

        if (_index >= _items.Count)
        {
            return TaskResult.Success;
        }

        AbstractTask task = _items[_index];

        TaskResult result = task.UpdateState();

        // Only Success advances; any other result keeps the same child current.
        if (result == TaskResult.Success)
        {
            task.LeaveState();
            _index++;

            if (_index < _items.Count)
            {
                _items[_index].EnterState();
            }
        }

        // Running is returned even on the frame the last child succeeds; Success comes on the next
        // update, through the index check above.
        return TaskResult.Running;
    }
}
