using UnityEngine;

/// <summary>
/// An animal living in a pen. It wanders between the pen's targets: whenever its follower needs a
/// new target, the pen picks one.
/// </summary>
public class Animal : ClickTarget {

    public AnimalProperties props = new AnimalProperties();
    public Sprite image;

    private AnimalBox box;
    private TargetFollower follower;

    void Awake() {
        follower = GetComponent<TargetFollower>();
    }

    /// <summary>
    /// Only targets of its own pen are replaced; a target from elsewhere (the ball of the outdoor
    /// game) stays until its owner lets go. During stroking the animal keeps its place.
    /// </summary>
    void Update() {
        if (box == null) {
            return;
        }
        if (AnimalBox.selected == box && MinigameManager.activeMinigame == MinigameType.Stroke) {
            return;
        }
        AnimalTarget current = follower.target;
        if (follower.NeedsNewTarget() && (current == null || box.GetTargets().Contains(current))) {
            follower.target = box.GetNewTarget(current);
        }
    }

    /// <summary>
    /// The animal appears at the pen's start position.
    /// </summary>
    public void SetBox(AnimalBox _box) {
        box = _box;
        transform.position = box.GetStartPos();
    }

    public AnimalBox GetBox() {
        return box;
    }

    public TargetFollower GetFollower() {
        return follower;
    }

    /// <summary>
    /// The animal walks to the target.
    /// </summary>
    public void SetToTarget(AnimalTarget _target) {
        follower.target = _target;
    }

    /// <summary>
    /// Sends the animal to the spot its pen chooses while the pen has the focus, keeping to the
    /// door rules.
    /// </summary>
    public void GoToBoxCenter() {
        follower.target = box.GetNewTarget(follower.target);
    }

    public void SetColliderEnabled(bool _enabled) {
        Collider[] colliders = GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < colliders.Length; i++) {
            colliders[i].enabled = _enabled;
        }
    }

    /// <summary>
    /// Adds the item's properties (each clamped to 0..Properties.maxValue) and marks the care of
    /// its target type as done today.
    /// </summary>
    public void UseItem(AnimalItemDefinition _item) {
        props.properties.Apply(_item.GetProperties());

        switch (_item.targetType) {
            case AnimalTargetType.Food:
                props.GotFoodToday = true;
                break;
            case AnimalTargetType.Drink:
                props.GotWaterToday = true;
                break;
            case AnimalTargetType.Clean:
                props.GotCleanedToday = true;
                break;
            case AnimalTargetType.SpecialFood:
                props.gotSpecialFoodToday = true;
                break;
            case AnimalTargetType.Play:
                props.hasPlayedToday = true;
                break;
            case AnimalTargetType.StrokeBrush:
                props.gotBrushedToday = true;
                break;
        }
    }

    public AnimalTargetType GetFollowerTarget() {
        return follower.target != null ? follower.target.type : AnimalTargetType.undef;
    }
}
