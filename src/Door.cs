/*
 * Makes a clickable door that toggles between open and closed. Each toggle plays a sound and, when
 * an Animation component exists, the matching clip.
 */
using UnityEngine;

public class Door : ClickTarget {

	public bool openAtStart;
	private bool _open = false;
	public AnimationClip animOpen;
	public AnimationClip animClose;

	public bool open {
		get { return _open; }
		set { 
			// The sound plays only on a real change, but the animation is played again on every
			// assignment.
			if (_open != value) {
				ESound sound = value ? ESound.dollMouseOpen : ESound.dollMouseClose;

				SoundPlayer.Instance.Play(sound, transform.position); 
			}
			_open = value;
			UpdateMesh();
		}
	}



	public void Awake () {
		if (GetComponent<Animation>() != null) {
			if (animOpen != null)
				GetComponent<Animation>().AddClip(animOpen, "open");
			if (animClose != null)
				GetComponent<Animation>().AddClip(animClose, "close");
		}
		
		// _open starts false, so a door that starts open plays its open sound here.
		open = openAtStart;
	}

	private void UpdateMesh()
	{
		if (GetComponent<Animation>() == null)
			return;

		string aniName = open ? "open" : "close";
		GetComponent<Animation>().Play(aniName);
	}

	public override bool OnClick(IClickable _clickable) {
		if (!base.OnClick(_clickable)) {
			return false;
		}

		// Clicks during a running animation are still consumed and return true, but they do not
		// toggle.
		if (GetComponent<Animation>() == null || !GetComponent<Animation>().isPlaying) {
			open = !open;
		}

		return true;
	}
	public void SkipAni()
	{
		string aniName = open ? "open" : "close";
		// Jumping to the clip's end and sampling puts the door straight into its final pose. This
		// needs an Animation component holding the clips that Awake added.
		GetComponent<Animation>()[aniName].time = GetComponent<Animation>()[aniName].length; 
		GetComponent<Animation>().Sample();
	}
}
