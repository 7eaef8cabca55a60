/*
 * Wraps one on-screen name label. The constructor instantiates and activates a copy of _prefab
 * under _parent, names it and sets its text, keeps the given _transform and _height, and caches
 * the Text, Outline and Shadow components with their starting colours. Colours of a missing
 * Outline or Shadow stay at their default.
 */
using UnityEngine;
using UnityEngine.UI;

public class NamesEntry {
	public Transform transform;
	public Text text;
	public Outline outline;
	public Shadow shadow;
	public RectTransform rectTrans;
	public GameObject obj;
	public float height;

	public Color colText;
	public Color colOutline;
	public Color colShadow;

	public NamesEntry(Transform _transform, float _height, GameObject _prefab, Transform _parent, string _text) {
		obj = GameObject.Instantiate(_prefab);
		obj.SetActive(true);
		obj.transform.SetParent(_parent, false);
		obj.name = _text;
		obj.transform.localScale = Vector3.one;
		transform = _transform;
		text = obj.GetComponentInChildren<Text>();
		outline = obj.GetComponentInChildren<Outline>();
		shadow = obj.GetComponentInChildren<Shadow>();
		text.text = _text;
		rectTrans = text.rectTransform;
		height = _height;
		if(text != null) {
			colText = text.color;
		}
		if(outline != null) {
			colOutline = outline.effectColor;
		}
		if(shadow != null) {
			colShadow = shadow.effectColor;
		}
	}

}
