/*
 * Each entry pairs a tracked transform with a label made from the prefab under this object. Every
 * frame, LateUpdate projects each transform, raised by its height, into screen space. Add,
 * ChangeName and Remove all go through the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name labels of the pens: one label per transform, kept over it on the screen.
/// </summary>
public class Names : MonoBehaviour {

    /// <summary>Label prefab; it must contain a Text.</summary>
    public GameObject prefab;

    private static Names instance;
    private List<NamesEntry> entries = new List<NamesEntry>();

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Runs after every Update, so labels follow positions moved in that frame.
    /// </summary>
    void LateUpdate() {
        Camera cam = CamControl.instance.cam.cam;
        for (int i = 0; i < entries.Count; i++) {
            NamesEntry entry = entries[i];
            entry.rectTrans.position = cam.WorldToScreenPoint(entry.transform.position + Vector3.up * entry.height);
        }
    }

    public static void Add(Transform _transform, float _height, string _name) {
        instance.entries.Add(new NamesEntry(_transform, _height, instance.prefab, instance.transform, _name));
    }

    public static void ChangeName(string _name, Transform _transform) {
        NamesEntry entry = Find(_transform);
        if (entry != null) {
            entry.text.text = _name;
            entry.obj.name = _name;
        }
    }

    public static void Remove(Transform _transform) {
        NamesEntry entry = Find(_transform);
        if (entry != null) {
            Destroy(entry.obj);
            instance.entries.Remove(entry);
        }
    }

    private static NamesEntry Find(Transform _transform) {
        // Gives the first entry for the transform, or null; ChangeName and Remove then do nothing.
        return instance.entries.Find(e => e.transform == _transform);
    }
}
