using UnityEngine;

/// <summary>
/// Links pens in a row so a swipe can move to the previous or next one.
/// </summary>
public class GameObjectLinkedList : MonoBehaviour {

    public GameObject prev;
    public GameObject next;
}
