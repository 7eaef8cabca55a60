using System;
using UnityEngine;

/// <summary>
/// A part of the UI that UISystem shows in the states listed in <see cref="states"/> and hides in
/// the others. Its Animator gets the "show" flag.
/// </summary>
public class UIGroup : MonoBehaviour {
	/// <summary>
	/// The UI states this group is shown in.
	/// </summary>
	public UIStateID[] states;

	private Animator m_Animator;

	public Animator animator {
		get {
			if(m_Animator == null) {
				m_Animator = GetComponent<Animator>();
			}
			return m_Animator;
		}
	}

	public bool active { get; protected set; }

	public virtual void Init() {
		Reset();
	}

	/// <summary>
	/// Back to hidden.
	/// </summary>
	public virtual void Reset() {
		active = false;
		animator.SetBool("show", false);
	}

	public virtual void Show(bool _show, UIStateID _newState, UIStateID _lastState, bool _instant) {
		active = _show;
		animator.SetBool("show", _show);
	}

	/// <summary>
	/// The back key; returns whether the group used it.
	/// </summary>
	public virtual bool OnBack() {
		return false;
	}

	/// <summary>
	/// Called for every button of the group.
	/// </summary>
	public virtual void OnButton(string _id) {
		SoundPlayer.Instance.Play(ESound.click);
	}

	public virtual void OnAnimEvent(UIAnimEventType _type) {
	}

	public bool IsShownIn(UIStateID _state) {
		return Array.IndexOf(states, _state) >= 0;
	}
}
