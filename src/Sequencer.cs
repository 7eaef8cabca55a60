using UnityEngine;

/** A special sequence task for the NWOTutorial, which provides the
    two public functions 'Play' and 'Stop'.
 **/
public class Sequencer : SequenceTask
{
    /// <summary>
    /// Entering starts the first child. Stop leaves the current child and rewinds.
    /// </summary>
    public void Play()
    {
        EnterState();
    }

    public void Stop()
    {
        LeaveState();
    }
}
