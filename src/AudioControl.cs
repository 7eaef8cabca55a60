using UnityEngine;

/// <summary>
/// The animal's own sound loop, heard while its pen has the focus. The pen removes the
/// AudioSource on leaving, so entering adds one when needed.
/// </summary>
public class AudioControl : MonoBehaviour {

    public AudioClip clip;

    public void OnEnterBox() {
        if (clip == null || !Options.playSounds) {
            return;
        }
        AudioSource source = GetComponent<AudioSource>();
        if (source == null) {
            source = gameObject.AddComponent<AudioSource>();
        }
        source.clip = clip;
        source.loop = true;
        source.Play();
    }

    public void OnLeaveBox() {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null) {
            source.Stop();
        }
    }
}
