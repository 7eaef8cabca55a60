using UnityEngine;

/// <summary>
/// Anything in the scene a Clickable can point at. The target that holds the camera focus is kept
/// in selectedClickTarget.
/// </summary>
public abstract class IClickTarget : MonoBehaviour {

    public static IClickTarget selectedClickTarget;

    public abstract bool OnClick(IClickable _clickable);

    public abstract void OnEnter();
}
