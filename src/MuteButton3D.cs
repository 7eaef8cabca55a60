using UnityEngine;

/// <summary>
/// The button on a music decoration: it mutes and unmutes the decoration's music.
/// </summary>
public class MuteButton3D : ClickTarget {

    public AudioSource music;

    private bool muted;

    /// <summary>
    /// True mutes the music; false lets it play (only when sounds are on).
    /// </summary>
    public void SetEnabled(bool _enabled) {
        muted = _enabled;
        music.mute = _enabled || !Options.playSounds;
        if (!music.isPlaying) {
            music.Play();
        }
    }

    public override bool OnClick(IClickable _clickable) {
        if (!base.OnClick(_clickable)) {
            return false;
        }
        SetEnabled(!muted);
        return true;
    }
}
