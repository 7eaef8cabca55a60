/*
 * Clickable board inside an animal box that opens the clipboard UI.
 */
using UnityEngine;

public class InspectionBoard : ClickTarget
{
	private AnimalBox box;

    public void Awake()
    {
		// Registers itself as the parent's board, so the parent is expected to carry an AnimalBox.
		if (transform.parent != null)
        {
             box = transform.parent.gameObject.GetComponent<AnimalBox>();
             box.board = this;
		}
	}

	public override bool OnClick(IClickable _clickable)
    {
        bool hit = base.OnClick(_clickable);

		// The clipboard opens additively, on top of the current UI, only when the base click hit
		// and a box is selected.
		if (hit && AnimalBox.selected != null)
        {
			UISystem.SetState(UIStateID.clipboard, UIStateStyle.additive);
			return true;
		}
		return false;
    }
}
