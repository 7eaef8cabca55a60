using UnityEngine;

/// <summary>
/// The click target that ends the day (ClickTargetType.exit).
/// </summary>
public class EndDayTrigger : ClickTarget {

    public override bool OnClick(IClickable _clickable) {
        if (!base.OnClick(_clickable)) {
            return false;
        }
        Game.dayCycle.EndDay();
        return true;
    }
}
