using UnityEngine;

/// <summary>
/// Lets the finger drag the ball: a drag that starts on the ball moves it under the finger, at its
/// distance from the camera, until released. A kinematic (held) ball does not move.
/// </summary>
public class FingerForce : MonoBehaviour {

    private bool focus;

    void OnEnable() {
        SceneInput.onDragBegin += OnDragBegin;
        SceneInput.onDrag += OnDrag;
        SceneInput.onDragEnd += OnDragEnd;
    }

    void OnDisable() {
        SceneInput.onDragBegin -= OnDragBegin;
        SceneInput.onDrag -= OnDrag;
        SceneInput.onDragEnd -= OnDragEnd;
    }

    private void OnDragBegin(Vector2 _pos, Vector2 _delta, IClickable _clickable) {
        GameObject hit = SceneInput.Raycast(_pos.x, _pos.y);
        focus = hit != null && hit.GetComponentInParent<FingerForce>() == this;
    }

    private void OnDrag(Vector2 _pos, Vector2 _delta, IClickable _clickable) {
        if (!focus || GetComponent<Rigidbody>().isKinematic) {
            return;
        }
        Camera cam = CamControl.instance.cam.cam;
        Ray ray = cam.ScreenPointToRay(new Vector3(_pos.x, _pos.y, 0f));
        Vector3 forward = cam.transform.forward;
        float distance = Vector3.Dot(transform.position - ray.origin, forward) / Vector3.Dot(ray.direction, forward);
        transform.position = ray.GetPoint(distance);
    }

    private void OnDragEnd(Vector2 _pos, GameObject _target, IClickable _clickable) {
        ReleaseFocus();
    }

    public void ReleaseFocus() {
        focus = false;
    }
}
