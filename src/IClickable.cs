using UnityEngine;

/// <summary>
/// A collider's link to the click target it stands for.
/// </summary>
public abstract class IClickable : MonoBehaviour {

    public IClickTarget target;
}
