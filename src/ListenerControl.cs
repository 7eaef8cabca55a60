using UnityEngine;

/// <summary>
/// Put on the audio listener: inside a pen it hears from the pen's pose spot, elsewhere from its
/// own place.
/// </summary>
public class ListenerControl : MonoBehaviour {

    private static ListenerControl instance;
    private Vector3 m_StartLocalPosition;

    void Awake() {
        instance = this;
        m_StartLocalPosition = transform.localPosition;
    }

    public static void OnEnterBox(Vector3 _position) {
        instance.transform.position = _position;
    }

    public static void OnLeaveBox() {
        instance.transform.localPosition = instance.m_StartLocalPosition;
    }
}
