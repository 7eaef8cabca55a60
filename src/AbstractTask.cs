/*
 * Base for a tree of tasks driven by a parent, which calls EnterState once, UpdateState each frame
 * and LeaveState when done, while subclasses fill in OnEnter, OnUpdate and OnLeave. Awake runs
 * OnInitialize, where composite tasks gather their child tasks through GetChildTasks. Each task
 * records when it was entered and how long it has been updated, in both scaled and unscaled time.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractTask : MonoBehaviour
{
    private float _elapsedStateTime = 0f;
    private float _enterStateTime = 0f;

    private float _elapsedStateUnscaledTime = 0f;
    private float _enterStateUnscaledTime = 0f;

    private TaskResult _lastResult;

    private bool _isInState = false;

    public float elapsedStateTime { get { return _elapsedStateTime; } }
    public float elapsedStateUnscaledTime { get { return _elapsedStateUnscaledTime; } }

    public float enterStateTime { get { return _enterStateTime; } }
    public float enterStateUnscaledTime { get { return _enterStateUnscaledTime; } }

    public TaskResult lastResult { get { return _lastResult; } }
    public bool IsInState { get { return _isInState; } }

    protected void Awake()
    {
        OnInitialize();
    }

    protected void Start()
    {

    }

    public void EnterState()
    {
        // Timers are reset before OnEnter runs, so an OnEnter override already sees zero elapsed
        // time and the current enter time.
        _isInState = true;

        _elapsedStateTime = 0;
        _enterStateTime = Time.time;
        _elapsedStateUnscaledTime = 0f;
        _enterStateUnscaledTime = Time.unscaledTime;

        OnEnter();
    }

    public void LeaveState()
    {
        // OnLeave runs while IsInState is still true.
        OnLeave();
        _isInState = false;
    }

    public TaskResult UpdateState()
    {
        // OnUpdate runs before the elapsed time grows, so the first update after EnterState still
        // sees zero; after three 0.02 s frames it reads 0.06.
        _lastResult = OnUpdate();
        _elapsedStateTime += Time.deltaTime;
        _elapsedStateUnscaledTime += Time.unscaledDeltaTime;
        return _lastResult;
    }

    /// <summary>
    /// Appends, without clearing, only direct children whose own GameObject is active and whose
    /// first AbstractTask component is enabled, in sibling order.
    /// </summary>
    protected void GetChildTasks(List<AbstractTask> list)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);

            if (!child.gameObject.activeSelf) continue;

            AbstractTask task = child.GetComponent<AbstractTask>();

            if (task != null && task.enabled)
            {
                list.Add(task);
            }
        }
    }

    protected abstract TaskResult OnUpdate();

    protected virtual void OnInitialize()
    {

    }

    protected virtual void OnEnter()
    {

    }

    protected virtual void OnLeave()
    {

    }
}
