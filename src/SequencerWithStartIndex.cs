using UnityEngine;

public class SequencerWithStartIndex : Sequencer
{
    [SerializeField]
    private int _startIndex;

    /// <summary>
    /// A child whose id matches wins. Otherwise a raw index is used if it is in range, and if not,
    /// the previous start index is kept.
    /// </summary>
    public void SetStartIndex(int index)
    {
        if (_items == null) return;

        for (int i = 0; i < _items.Count; i++)
        {
            TutorialSequenceTask t = _items[i] as TutorialSequenceTask;

            if (t == null) continue;

            if (t.id != index) continue;

            // found the step that matches the index, just use this as the new start index
            _startIndex = i;
            return;
        }

        if (index < _items.Count)
        {
            // use the index provided to set the start index unless it is out of bounds, in which case the previous start index stays
            _startIndex = index;
        }
    }

    protected override void OnEnter()
    {
        // Must be set before base.OnEnter, which enters the child at _index.
        _index = _startIndex;

        base.OnEnter();
    }

    protected override TaskResult OnUpdate()
    {
        return base.OnUpdate();
    }
}
