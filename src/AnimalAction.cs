/*
 * Static calls reach one overlay through the instance set in Awake, so they need that Awake to
 * have run. StartStroke hides the icon and resets the progress, and drags show and move the icon.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stroke overlay: a hand or brush icon under the finger and the stroke progress.
/// </summary>
public class AnimalAction : MonoBehaviour {

    public Image icon;
    public Sprite handIcon;
    public Slider progress;

    private static AnimalAction instance;

    void Awake() {
        instance = this;
    }

    public static void StartStroke(bool _withItem, Sprite _brushIcon) {
        // With no item the hand icon is shown; with one, the given brush sprite.
        instance.icon.sprite = _withItem ? _brushIcon : instance.handIcon;
        instance.icon.gameObject.SetActive(false);
        instance.progress.value = 0f;
        instance.progress.gameObject.SetActive(true);
    }

    public static void OnDrag(Vector2 _pos) {
        instance.icon.gameObject.SetActive(true);
        instance.icon.rectTransform.position = _pos;
    }

    public static void SetProgress(float _progress) {
        // Out-of-range values are clamped, so 1.4 shows as full.
        instance.progress.value = Mathf.Clamp01(_progress);
    }

    public static void OnDragEnd() {
        instance.icon.gameObject.SetActive(false);
    }

    public static void EndStroke() {
        instance.icon.gameObject.SetActive(false);
        instance.progress.gameObject.SetActive(false);
    }
}
