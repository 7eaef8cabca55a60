/*
 * Composite task that picks one direct child at random on each entry and runs only that one until
 * it is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomTask : AbstractTask
{
    private int _index = 0;
    private List<AbstractTask> _list = new List<AbstractTask>();

    protected override void OnInitialize()
    {
        base.OnInitialize();
        GetChildTasks(_list);
    }

    protected override void OnEnter()
    {
        base.OnEnter();

        // The upper bound is exclusive, so three children give 0, 1 or 2. With no children it
        // gives 0, the checks below skip the child, and the task succeeds at once.
        _index = Random.Range(0, _list.Count);

        if (_index < _list.Count)
        {
            _list[_index].EnterState();
        }
    }

    protected override void OnLeave()
    {
        base.OnLeave();

        if (_index < _list.Count)
        {
            _list[_index].LeaveState();
        }
    }

    protected override TaskResult OnUpdate()
    {
        if (_index < _list.Count)
        {
            return _list[_index].UpdateState();
        }
        return TaskResult.Success;
    }
}
