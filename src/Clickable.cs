using UnityEngine;

/// <summary>
/// Put next to a collider: taps, drags and drops on the collider reach the target.
/// </summary>
public class Clickable : IClickable {

    public ClickableType type;
}
