using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays queued animations of the Animation component one after another.
/// </summary>
public class AnimationQueue : MonoBehaviour {

    private Queue<string> m_Queue = new Queue<string>();
    private Animation m_Animation;

    void Awake() {
        m_Animation = GetComponent<Animation>();
    }

    void Update() {
        if (m_Queue.Count > 0 && !m_Animation.isPlaying) {
            m_Animation.Play(m_Queue.Dequeue());
        }
    }

    /// <summary>
    /// True while an animation plays or waits in the queue.
    /// </summary>
    public bool isBusy {
        get { return m_Queue.Count > 0 || m_Animation.isPlaying; }
    }

    public void Enqueue(string _animation) {
        m_Queue.Enqueue(_animation);
    }

    public void ClearQueue() {
        m_Queue.Clear();
    }

    /// <summary>
    /// Jumps the animations to their end.
    /// </summary>
    public void SkipAnimation() {
        foreach (AnimationState state in m_Animation) {
            state.time = state.length;
        }
        m_Animation.Sample();
    }
}
