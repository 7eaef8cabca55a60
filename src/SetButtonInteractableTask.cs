/*
 * Sets a button's interactable flag on entry and succeeds at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetButtonInteractableTask : ResettableTask
{
    [SerializeField]
    private Button _button;

    [SerializeField]
    private bool _interactable;

    protected override void OnEnter()
    {
        base.OnEnter();

        _button.interactable = _interactable;
    }

    protected override TaskResult OnUpdate()
    {
        return TaskResult.Success;
    }

    /// <summary>
    /// Reset sets the opposite of the configured value, not the value from before entry, so with
    /// _interactable false entry disables the button and Reset enables it.
    /// </summary>
    public override void Reset()
    {
        _button.interactable = !_interactable;
    }
}
