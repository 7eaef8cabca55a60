using UnityEngine;

/// <summary>
/// One step of a tutorial quest: runs its child tasks in order and tells NWOTutorial what the
/// player may do meanwhile.
/// </summary>
public class TutorialSequenceTask : SequenceTask
{
    /// <summary>
    /// Saved as the quest's step; a quest restarts at the step with this id.
    /// </summary>
    public int id;

    /// <summary>
    /// When set, only allowedClickTargets may be clicked.
    /// </summary>
    public bool restrictClickTargets;
    public ClickTarget[] allowedClickTargets = new ClickTarget[0];

    /// <summary>
    /// When set, only allowedItemTypes may be used.
    /// </summary>
    public bool restrictItemTypes;
    public AnimalTargetType[] allowedItemTypes = new AnimalTargetType[0];

    public bool canLeaveBox = true;
    public bool endDayEnabled;
    /// <summary>
    /// The only decoration the shop sells during this step.
    /// </summary>
    public string buyableDecoID = string.Empty;
}
