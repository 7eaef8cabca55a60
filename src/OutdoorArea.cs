using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run shared by the pens connected to it. Entering it offers the toys of their animals; a toy
/// dropped here starts the ball game with the closest animal.
/// </summary>
public class OutdoorArea : ClickTarget {

    private List<AnimalBox> boxes = new List<AnimalBox>();

    public void Awake() {
        if (dropzone == null) {
            dropzone = GetComponent<DropZone>();
        }
        dropzone.OnItemDropped += OnItemDropped;
    }

    public void AddBox(AnimalBox _box) {
        boxes.Add(_box);
    }

    /// <summary>
    /// Only animals whose pen door is open can come out; null when there is none.
    /// </summary>
    public Animal FindClosestAnimal(Vector3 _position) {
        Animal result = null;
        float minDistance = float.MaxValue;
        for (int i = 0; i < boxes.Count; i++) {
            Animal animal = boxes[i].animal;
            if (animal == null || !boxes[i].IsDoorOpen()) {
                continue;
            }
            float distance = (animal.transform.position - _position).sqrMagnitude;
            if (distance < minDistance) {
                minDistance = distance;
                result = animal;
            }
        }
        return result;
    }

    public override void OnEnter() {
        if (AnimalBox.selected != null) {
            AnimalBox.selected.OnLeave();
        }
        Inventory.onLeave -= OnLeave;
        Inventory.onLeave += OnLeave;

        UISystem.SetState(UIStateID.play);
        Inventory.SetAllowDrag(true);
        Inventory.SetItemsFromOutdoorArea(boxes);
    }

    public void OnLeave() {
        Inventory.onLeave -= OnLeave;
        if (MinigameManager.activeMinigame == MinigameType.PlayOutdoor) {
            MinigameManager.StopGame();
        }
        Inventory.SetAllowDrag(false);
    }

    /// <summary>
    /// Takes a toy only while the area has the focus, no game runs and an animal can come out.
    /// </summary>
    public bool OnItemDropped(AnimalItemDefinition _item, Vector3 _worldPosition) {
        if (IClickTarget.selectedClickTarget != this || _item.targetType != AnimalTargetType.Play || MinigameManager.activeMinigame != MinigameType.none) {
            return false;
        }
        Animal animal = FindClosestAnimal(_worldPosition);
        if (animal == null) {
            SoundPlayer.Instance.Play(ESound.ItemOnNoTarget);
            return false;
        }
        MinigameManager.StartGame(MinigameType.PlayOutdoor, animal, _item, this, _worldPosition);
        return true;
    }
}
