using UnityEngine;

/// <summary>
/// Moves its object to the target at the target's move speed. On arrival the animal plays the
/// target's animation; once that is over it needs a new target.
/// </summary>
public class TargetFollower : MonoBehaviour {

    private AnimalTarget m_Target;
    private bool m_Arrived;
    private AnimationQueue m_Queue;

    public AnimalTarget target {
        get { return m_Target; }
        set {
            m_Target = value;
            m_Arrived = false;
        }
    }

    void Awake() {
        m_Queue = GetComponent<AnimationQueue>();
    }

    void Update() {
        if (m_Target == null) {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, m_Target.transform.position, m_Target.moveSpeed * Time.deltaTime);

        if (!m_Arrived && IsAtTarget()) {
            m_Arrived = true;
            if (m_Queue != null && !string.IsNullOrEmpty(m_Target.animationName)) {
                m_Queue.Enqueue(m_Target.animationName);
            }
        }
    }

    public bool IsAtTarget() {
        return m_Target != null && (m_Target.transform.position - transform.position).sqrMagnitude < 0.0001f;
    }

    public bool NeedsNewTarget() {
        if (m_Target == null) {
            return true;
        }
        return m_Arrived && IsAtTarget() && (m_Queue == null || !m_Queue.isBusy);
    }
}
