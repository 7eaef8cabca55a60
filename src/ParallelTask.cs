/*
 * Composite task that enters, updates and leaves all of its direct child tasks together.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallelTask : AbstractTask
{
    private List<AbstractTask> _items = new List<AbstractTask>();

    protected override void OnInitialize()
    {
        base.OnInitialize();
        GetChildTasks(_items);
    }

    protected override void OnEnter()
    {
        base.OnEnter();

        for (int i = 0, n = _items.Count; i < n; i++)
        {
            _items[i].EnterState();
        }
    }

    protected override void OnLeave()
    {
        base.OnLeave();

        for (int i = 0, n = _items.Count; i < n; i++)
        {
            _items[i].LeaveState();
        }
    }

    protected override TaskResult OnUpdate()
    {
        // Every child is updated each frame, even ones already finished. The result stays Running
        // while any child returns Running, so Success, Running, Success gives Running, and no
        // children gives Success at once.
        TaskResult returnResult = TaskResult.Success;

        for (int i = 0, n = _items.Count; i < n; i++)
        {
            TaskResult result = _items[i].UpdateState();

            if (result == TaskResult.Running)
            {
                returnResult = TaskResult.Running;
            }
        }

        return returnResult;
    }
}
