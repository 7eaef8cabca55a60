using UnityEngine;

/// <summary>
/// Turns the pointer into taps, swipes and drags on the 3D scene. A tap is a press and release
/// within tapDistance pixels; moving further while pressed is a drag; a drag released within
/// swipeTime in a clear direction is also a swipe, unless it drags an item.
/// </summary>
public class SceneInput : MonoBehaviour {

    public static System.Action<GameObject> onTap = _ => {};
    public static System.Action<Direction> onSwipe = _ => {};
    /// <summary>Pointer position, its movement since the last event, and the clickable pressed.</summary>
    public static System.Action<Vector2, Vector2, IClickable> onDragBegin = (a, b, c) => {};
    public static System.Action<Vector2, Vector2, IClickable> onDrag = (a, b, c) => {};
    /// <summary>Pointer position, the object under it, and the clickable pressed.</summary>
    public static System.Action<Vector2, GameObject, IClickable> onDragEnd = (a, b, c) => {};

    /// <summary>The hit of the last raycast.</summary>
    public static RaycastHit hitInfo;

    public float tapDistance = 10f;
    public float swipeTime = 0.3f;

    private bool pressed;
    private bool dragging;
    private Vector2 startPos;
    private Vector2 lastPos;
    private float startTime;
    private Clickable pressedClickable;

    void Update() {
        Vector2 pos = Input.mousePosition;

        if (Input.GetMouseButtonDown(0)) {
            pressed = true;
            dragging = false;
            startPos = pos;
            lastPos = pos;
            startTime = Time.time;
            pressedClickable = GetClickable(Raycast(pos.x, pos.y));
        }

        if (!pressed) {
            return;
        }

        if (Input.GetMouseButton(0)) {
            if (!dragging && (pos - startPos).magnitude > tapDistance) {
                dragging = true;
                onDragBegin(pos, pos - lastPos, pressedClickable);
            } else if (dragging && pos != lastPos) {
                onDrag(pos, pos - lastPos, pressedClickable);
            }
            lastPos = pos;
            return;
        }

        // released
        pressed = false;
        if (dragging) {
            dragging = false;
            onDragEnd(pos, RaycastItemDrop(pos.x, pos.y), pressedClickable);
            CheckSwipe(pos);
        } else {
            Tap(pos);
        }
        pressedClickable = null;
    }

    private void Tap(Vector2 _pos) {
        GameObject hit = Raycast(_pos.x, _pos.y);
        onTap(hit);

        Clickable clickable = GetClickable(hit);
        if (clickable != null && clickable.target != null) {
            clickable.target.OnClick(clickable);
        }
    }

    /// <summary>
    /// The main axis must be at least twice the other one, e.g. 100 px right and 30 px up is a
    /// swipe to the right.
    /// </summary>
    private void CheckSwipe(Vector2 _pos) {
        if (Time.time - startTime > swipeTime) {
            return;
        }
        if (pressedClickable != null && pressedClickable.target is Item) {
            return;
        }
        Vector2 delta = _pos - startPos;
        if (Mathf.Abs(delta.x) > 2f * Mathf.Abs(delta.y)) {
            onSwipe(delta.x > 0f ? Direction.Right : Direction.Left);
        } else if (Mathf.Abs(delta.y) > 2f * Mathf.Abs(delta.x)) {
            onSwipe(delta.y > 0f ? Direction.Up : Direction.Down);
        }
    }

    private static Clickable GetClickable(GameObject _obj) {
        return _obj != null ? _obj.GetComponent<Clickable>() : null;
    }

    /// <summary>
    /// The object hit at the screen point through the scene camera, or null; keeps the hit in
    /// hitInfo.
    /// </summary>
    public static GameObject Raycast(float _x, float _y) {
        Ray ray = CamControl.instance.cam.cam.ScreenPointToRay(new Vector3(_x, _y, 0f));
        if (Physics.Raycast(ray, out hitInfo)) {
            return hitInfo.collider.gameObject;
        }
        return null;
    }

    /// <summary>
    /// The object an item released at the screen point lands on; hitInfo.point is the drop point.
    /// </summary>
    public static GameObject RaycastItemDrop(float _x, float _y) {
        return Raycast(_x, _y);
    }
}
