using UnityEngine;

/// <summary>
/// Moves the scene's camera: free mode holds the overview the camera starts with, enter mode a
/// click target's camera target. Moves run over transitionTime and raise onTransitionFinished on
/// arrival.
/// </summary>
public class CamControl : MonoBehaviour {
	[System.Serializable]
	public class SceneCamera {
		public Camera cam;
	}

	public static CamControl instance { get; private set; }

	public static System.Action onTransitionFinished = () => {};

	public SceneCamera cam;
	public float transitionTime = 0.8f;

	/// <summary>
	/// Null in free mode.
	/// </summary>
	private CameraTarget m_Target;
	private Vector3 m_FreePosition;
	private Quaternion m_FreeRotation;
	private Vector3 m_FromPosition;
	private Quaternion m_FromRotation;
	private float m_Progress = 1f;

	void Awake() {
		instance = this;
		m_FreePosition = cam.cam.transform.position;
		m_FreeRotation = cam.cam.transform.rotation;
	}

	void Update() {
		if(m_Progress >= 1f) {
			return;
		}
		m_Progress = Mathf.Clamp01(m_Progress + Time.deltaTime / transitionTime);
		if(m_Progress >= 1f) {
			Arrive();
			return;
		}
		// Eases in and out.
		float t = m_Progress * m_Progress * (3f - 2f * m_Progress);
		Transform camTransform = cam.cam.transform;
		camTransform.position = Vector3.Lerp(m_FromPosition, m_Target != null ? m_Target.transform.position : m_FreePosition, t);
		camTransform.rotation = Quaternion.Slerp(m_FromRotation, m_Target != null ? m_Target.transform.rotation : m_FreeRotation, t);
	}

	/// <summary>
	/// Free mode, at the overview at once.
	/// </summary>
	public static void SetMode() {
		instance.MoveTo(CamMode.free, null, true);
	}

	public static void SetMode(CamMode _mode, CameraTarget _target) {
		instance.MoveTo(_mode, _target, false);
	}

	/// <summary>
	/// Leaves the selected click target and goes back to the overview, at once or moving.
	/// </summary>
	public static void SetFreeMode(bool _instant) {
		IClickTarget.selectedClickTarget = null;
		instance.MoveTo(CamMode.free, null, _instant);
	}

	public static bool IsAtTarget() {
		return instance.m_Progress >= 1f;
	}

	/// <summary>
	/// Gives the clickable's target the camera focus: it becomes the selected click target, is
	/// entered, and the camera moves to its enter camera target.
	/// </summary>
	public static void OnClickable(IClickable _clickable) {
		ClickTarget target = (ClickTarget)_clickable.target;
		IClickTarget.selectedClickTarget = target;
		target.OnEnter();
		SetMode(CamMode.enter, target.camTargetEnter);
	}

	private void MoveTo(CamMode _mode, CameraTarget _target, bool _instant) {
		m_Target = _mode == CamMode.free ? null : _target;
		m_FromPosition = cam.cam.transform.position;
		m_FromRotation = cam.cam.transform.rotation;
		m_Progress = 0f;
		if(_instant) {
			Arrive();
		}
	}

	private void Arrive() {
		m_Progress = 1f;
		if(m_Target != null) {
			m_Target.Apply(cam.cam);
		} else {
			cam.cam.transform.position = m_FreePosition;
			cam.cam.transform.rotation = m_FreeRotation;
		}
		onTransitionFinished();
	}
}
