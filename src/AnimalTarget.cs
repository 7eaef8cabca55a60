using UnityEngine;

/// <summary>
/// A spot of a pen the animal walks to: the pose, a bowl, the dirt to clean, the door, the run
/// outside. A bowl or dirt spot keeps its fill (above 0: filled or cleaned today).
/// </summary>
public class AnimalTarget : MonoBehaviour {

    public AnimalTargetType type;
    /// <summary>Index of the saved fill; the ids of a pen run from 0 to its target count - 1.</summary>
    public int id;
    public int fill;
    public float moveSpeed;
    public bool runInsteadOfWalk;
    /// <summary>Played by the animal on arrival; it stays until the animation is over.</summary>
    public string animationName;

    private AnimalBox box;

    void Awake() {
        box = GetComponentInParent<AnimalBox>();
        if (box != null) {
            box.AddTarget(this);
        }
    }

    public void Reset() {
        fill = 0;
        PlayFillAni();
    }

    public bool IsInside() {
        return !IsOutside() && !IsDoor();
    }

    public bool IsOutside() {
        return type == AnimalTargetType.Outdoor;
    }

    public bool IsDoor() {
        return type == AnimalTargetType.Door;
    }

    /// <summary>
    /// Shows the fill through the Animation clips "fill" and "empty", where present.
    /// </summary>
    public void PlayFillAni() {
        Animation anim = GetComponent<Animation>();
        if (anim != null) {
            anim.Play(fill > 0 ? "fill" : "empty");
        }
    }

    /// <summary>
    /// An empty spot takes an item meant for the pen's animal: it fills, the animal uses the item,
    /// and cleaning puts the dirt bucket into the inventory. A full spot, an empty pen or a foreign
    /// item refuses it.
    /// </summary>
    public bool OnItemDroppedOnBox(AnimalItemDefinition _item) {
        Animal animal = box.animal;
        if (animal == null || fill > 0 || !_item.IsForAnimal(box.animalDefinition) || !Game.tutorial.IsItemTypeAllowed(_item.targetType)) {
            SoundPlayer.Instance.Play(ESound.ItemOnNoTarget);
            return false;
        }

        fill = 1;
        PlayFillAni();
        animal.UseItem(_item);

        if (type == AnimalTargetType.Clean) {
            Inventory.AddDirtBucket();
        }
        return true;
    }

    /// <summary>
    /// Cleans a dirty Clean spot; returns whether there was anything to clean.
    /// </summary>
    public bool AutoClean() {
        if (type != AnimalTargetType.Clean || fill > 0) {
            return false;
        }
        fill = 1;
        PlayFillAni();
        return true;
    }
}
