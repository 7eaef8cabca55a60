using UnityEngine;

/// <summary>
/// The shelf with the waste bin; its drop zone (type Shelf) takes the dirt bucket.
/// </summary>
public class Shelf : ClickTarget {

    public static Shelf currentSelected { get; protected set; }

    public override void OnEnter() {
        if (currentSelected == this) {
            return;
        }
        currentSelected = this;
        Inventory.onLeave += OnLeave;

        UISystem.SetState(UIStateID.shelf);
        Inventory.SetAllowDrag(true);
    }

    public void OnLeave() {
        Inventory.onLeave -= OnLeave;
        if (currentSelected == this) {
            currentSelected = null;
        }
        Inventory.SetAllowDrag(false);
    }

    public static void ResetSelected() {
        currentSelected = null;
    }
}
