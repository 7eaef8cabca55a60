/*
 * Tutorial step that shows a highlight image on a button and succeeds at once; Reset hides the
 * image again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighlightButtonTask : ResettableTask
{
    [SerializeField]
    private Button _button;

    [SerializeField]
    private Image _highlight;

    protected override void OnEnter()
    {
        base.OnEnter();

        // Reparenting happens once; with worldPositionStays false the local values are kept and
        // then zeroed, so the highlight sits at the button's anchor reference point.
        if (_highlight.transform.parent != _button.transform)
        {
            _highlight.transform.SetParent(_button.transform, false);
            _highlight.transform.localPosition = Vector3.zero;
            _highlight.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        _highlight.gameObject.SetActive(true);
    }

    protected override TaskResult OnUpdate()
    {
        return TaskResult.Success;
    }

    public override void Reset()
    {
        _highlight.gameObject.SetActive(false);
    }
}
