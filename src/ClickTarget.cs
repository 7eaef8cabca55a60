using UnityEngine;

/// <summary>
/// A click target that asks the game whether its kind may be clicked now; one with an enter camera
/// gets the camera focus when clicked.
/// </summary>
public class ClickTarget : IClickTarget {

    public ClickTargetType clickTargetType;
    public DropZone dropzone;
    public CameraTarget camTargetEnter;

    /// <summary>
    /// Returns whether the click was allowed. A click on the target that already has the focus does
    /// not move the camera again.
    /// </summary>
    public override bool OnClick(IClickable _clickable) {
        if (!Game.IsClickTargetAllowed(clickTargetType, this)) {
            return false;
        }
        if (camTargetEnter != null && selectedClickTarget != this) {
            CamControl.OnClickable(_clickable);
        }
        return true;
    }

    public override void OnEnter() {
    }
}
