/*
 * Tutorial step that allows dropping on the shelf and succeeds at once; Reset sets CanDropOnShelf
 * back to false.
 */
using UnityEngine;

public class AllowTutorialShelfDrop : ResettableTask
{
    [SerializeField]
    private NWOTutorial _tutorial;

    protected override void OnEnter()
    {
        base.OnEnter();

        _tutorial.CanDropOnShelf = true;
    }

    protected override TaskResult OnUpdate()
    {
        return TaskResult.Success;
    }

    public override void Reset()
    {
        _tutorial.CanDropOnShelf = false;
    }
}
