using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the UI between states: each group is shown in the states it lists and hidden in the
/// others. An additive state lies over the current one until it is reverted. Also shows the popups
/// and the dragged item, and passes the back key to the topmost shown group.
/// </summary>
public class UISystem : MonoBehaviour {
	[Serializable]
	public class UIState {
		public UIStateID id;
		/// <summary>
		/// The style used when SetState is called without one.
		/// </summary>
		public UIStateStyle style;
		/// <summary>
		/// Entered on its own once this state is complete and the camera is at its target; none
		/// keeps this state.
		/// </summary>
		public UIStateID followState;
	}

	[Serializable]
	public class Popup {
		public PopupType type;
		public GameObject root;
		public Text text;
		public Image icon;
		/// <summary>
		/// Text key used when the caller passes no text; arguments fill its {0}, {1}, ...
		/// </summary>
		public string locaId;
	}

	public UIState[] states;
	/// <summary>
	/// Bottom to top; the back key goes to the topmost shown group first.
	/// </summary>
	public UIGroup[] groups;
	public Popup[] popups;
	public Image dragItem;
	public Text dragItemText;
	public float transitionTime = 0.5f;

	private static UISystem instance;

	private List<UIState> m_States = new List<UIState>();
	private UIState m_Current;
	private UIState m_Next;
	private float m_TransitionEnd;
	/// <summary>
	/// The states that additive states lie over, the lowest first.
	/// </summary>
	private List<UIState> m_Below = new List<UIState>();
	private List<KeyValuePair<UIGroup, float>> m_Hiding = new List<KeyValuePair<UIGroup, float>>();
	private Popup m_OpenPopup;
	private Action<PopupRetval> m_PopupCallback;

	public static UIState currentState {
		get { return instance.m_Current; }
	}

	public static UIState nextState {
		get { return instance.m_Next; }
	}

	void Awake() {
		instance = this;
		m_States.AddRange(states);
		m_Current = GetState(UIStateID.none);
		m_Next = m_Current;
	}

	/// <summary>
	/// Inits the groups once every object has woken, sets up the scene from the save data, and
	/// starts playing one frame later, once the UI has loaded.
	/// </summary>
	IEnumerator Start() {
		SaveData.Load();
		for(int i = 0; i < popups.Length; i++) {
			popups[i].root.SetActive(false);
		}
		for(int i = 0; i < groups.Length; i++) {
			groups[i].Init();
		}
		Game.StartPlaying(false);
		yield return null;
		Game.StartPlaying(true);
	}

	void Update() {
		if(m_Next != m_Current && !IsTransitionActive()) {
			m_Current = m_Next;
		}

		for(int i = m_Hiding.Count - 1; i >= 0; i--) {
			if(Time.time >= m_Hiding[i].Value) {
				UIGroup group = m_Hiding[i].Key;
				m_Hiding.RemoveAt(i);
				if(!group.active) {
					group.OnAnimEvent(UIAnimEventType.hidden);
				}
			}
		}

		if(m_Next == m_Current && m_Current.followState != UIStateID.none && CamControl.IsAtTarget()) {
			SetState(m_Current.followState);
		}

		if(Input.GetKeyDown(KeyCode.Escape)) {
			OnBackKey();
		}
	}

	public static void SetState(UIStateID _id) {
		SetState(_id, instance.GetState(_id).style);
	}

	/// <summary>
	/// Standard switches at once, crossfade completes after the transition time, additive lays the
	/// state over the current one. Standard and crossfade drop any additive states.
	/// </summary>
	public static void SetState(UIStateID _id, UIStateStyle _style) {
		instance.EnterState(instance.GetState(_id), _style);
	}

	public static bool IsTransitionActive() {
		return Time.time < instance.m_TransitionEnd;
	}

	/// <summary>
	/// Takes the additive state _id off again if it is the top one; its own groups are hidden.
	/// </summary>
	public static void RevertAdditiveState(UIStateID _id, bool _instant) {
		instance.Revert(_id, _instant);
	}

	public static void ShowPopup(PopupType _type, string _text) {
		ShowPopup(_type, _text, null, null);
	}

	/// <summary>
	/// An empty text shows the popup's own text. The callback gets the button pressed.
	/// </summary>
	public static void ShowPopup(PopupType _type, string _text, Sprite _icon, Action<PopupRetval> _callback) {
		instance.OpenPopup(_type, _text, _icon, _callback);
	}

	/// <summary>
	/// The popup's own text with the arguments filled in.
	/// </summary>
	public static void ShowPopup(PopupType _type, string[] _args, Sprite _icon, Action<PopupRetval> _callback) {
		string text = LocalizationController.Instance.GetLocalizedValue(instance.GetPopup(_type).locaId);
		instance.OpenPopup(_type, string.Format(text, _args), _icon, _callback);
	}

	public static void ShowDragItem(bool _show, Vector3 _pos) {
		instance.dragItem.gameObject.SetActive(_show);
		if(_show) {
			instance.dragItem.rectTransform.position = _pos;
		}
	}

	public static void SetDragItemData(Sprite _sprite, string _text) {
		instance.dragItem.sprite = _sprite;
		instance.dragItemText.text = _text;
	}

	/// <summary>
	/// For the popups' buttons.
	/// </summary>
	public void OnPopupButton(PopupRetval _retval) {
		if(m_OpenPopup == null) {
			return;
		}
		Action<PopupRetval> callback = m_PopupCallback;
		m_OpenPopup.root.SetActive(false);
		m_OpenPopup = null;
		m_PopupCallback = null;
		if(callback != null) {
			callback(_retval);
		}
	}

	/// <summary>
	/// For buttons that open a state (e.g. "decoShop"); the state's own style is used.
	/// </summary>
	public void OnButton(string _stateId) {
		SetState((UIStateID)Enum.Parse(typeof(UIStateID), _stateId));
	}

	private UIState GetState(UIStateID _id) {
		for(int i = 0; i < m_States.Count; i++) {
			if(m_States[i].id == _id) {
				return m_States[i];
			}
		}
		UIState state = new UIState();
		state.id = _id;
		m_States.Add(state);
		return state;
	}

	private Popup GetPopup(PopupType _type) {
		for(int i = 0; i < popups.Length; i++) {
			if(popups[i].type == _type) {
				return popups[i];
			}
		}
		Debug.LogError("UISystem: no popup of type " + _type);
		return null;
	}

	private void EnterState(UIState _state, UIStateStyle _style) {
		// A running crossfade completes first.
		m_TransitionEnd = 0f;
		m_Current = m_Next;
		UIStateID lastState = m_Current.id;

		if(_style == UIStateStyle.additive) {
			m_Below.Add(m_Current);
			for(int i = 0; i < groups.Length; i++) {
				if(groups[i].IsShownIn(_state.id)) {
					groups[i].Show(true, _state.id, lastState, false);
				}
			}
		} else {
			m_Below.Clear();
			for(int i = 0; i < groups.Length; i++) {
				if(groups[i].IsShownIn(_state.id)) {
					groups[i].Show(true, _state.id, lastState, false);
				} else if(groups[i].active) {
					HideGroup(groups[i], _state.id, lastState, false);
				}
			}
		}

		m_Next = _state;
		if(_style == UIStateStyle.crossfade) {
			m_TransitionEnd = Time.time + transitionTime;
		} else {
			m_Current = _state;
		}
	}

	private void Revert(UIStateID _id, bool _instant) {
		if(m_Below.Count == 0 || m_Next.id != _id) {
			return;
		}
		UIState reverted = m_Next;
		UIState state = m_Below[m_Below.Count - 1];
		m_Below.RemoveAt(m_Below.Count - 1);
		m_TransitionEnd = 0f;
		m_Current = state;
		m_Next = state;

		for(int i = 0; i < groups.Length; i++) {
			if(IsShownBelow(groups[i])) {
				groups[i].Show(true, state.id, reverted.id, _instant);
			} else if(groups[i].active) {
				HideGroup(groups[i], state.id, reverted.id, _instant);
			}
		}
	}

	private bool IsShownBelow(UIGroup _group) {
		for(int i = 0; i < m_Below.Count; i++) {
			if(_group.IsShownIn(m_Below[i].id)) {
				return true;
			}
		}
		return _group.IsShownIn(m_Current.id);
	}

	/// <summary>
	/// The group gets OnAnimEvent(hidden) once its hide has run (at once when instant).
	/// </summary>
	private void HideGroup(UIGroup _group, UIStateID _newState, UIStateID _lastState, bool _instant) {
		_group.Show(false, _newState, _lastState, _instant);
		if(_instant) {
			_group.OnAnimEvent(UIAnimEventType.hidden);
		} else {
			m_Hiding.Add(new KeyValuePair<UIGroup, float>(_group, Time.time + transitionTime));
		}
	}

	/// <summary>
	/// A popup still open is answered with no when another one opens.
	/// </summary>
	private void OpenPopup(PopupType _type, string _text, Sprite _icon, Action<PopupRetval> _callback) {
		OnPopupButton(PopupRetval.no);

		Popup popup = GetPopup(_type);
		popup.text.text = string.IsNullOrEmpty(_text) ? LocalizationController.Instance.GetLocalizedValue(popup.locaId) : _text;
		if(popup.icon != null) {
			popup.icon.sprite = _icon;
			popup.icon.gameObject.SetActive(_icon != null);
		}
		popup.root.SetActive(true);
		m_OpenPopup = popup;
		m_PopupCallback = _callback;
	}

	/// <summary>
	/// An open popup is answered with no; otherwise the shown groups get OnBack, topmost first,
	/// until one uses it.
	/// </summary>
	private void OnBackKey() {
		if(m_OpenPopup != null) {
			OnPopupButton(PopupRetval.no);
			return;
		}
		for(int i = groups.Length - 1; i >= 0; i--) {
			if(groups[i].active && groups[i].OnBack()) {
				return;
			}
		}
	}
}
