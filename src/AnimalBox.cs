/*
 * Runs one animal pen: it holds at most one animal, the pen's AnimalTarget points, an optional
 * door and an inspection board. SetAnimal and Clear swap the occupant, its floating name label and
 * the board, and Reset rewinds the targets, shuts the door and sends any animal back to the pose
 * target. GetNewTarget picks the animal's next destination from the door state, from whether this
 * box is selected, and from whether the move would cross the door line. OnEnter makes this box the
 * one static selected box and leaves the previous one; OnCamAtTarget then subscribes input and
 * inventory handlers, and OnLeave removes them again and saves. Items dropped on the box are
 * routed to the target whose type matches the item.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalBox : ClickTarget {

    [SerializeField] private AnimalDefinition m_AnimalDefinition;
    /// <summary>
    /// Reads through m_AnimalDefinition, so any access before the definition is assigned throws a
    /// NullReferenceException.
    /// </summary>
    public AnimalType type { get { return m_AnimalDefinition.animalType; } }
    public AnimalDefinition animalDefinition { get { return m_AnimalDefinition; } }

    /// <summary>
    /// When set, the box registers itself with this area in Awake.
    /// </summary>
    public OutdoorArea outdoorArea = null;
    /// <summary>
    /// Found among the children in Awake; null means the box has no door. IsDoorOpen counts a
    /// missing door as open, while GetNewTarget counts it as closed.
    /// </summary>
    private Door door = null;

    public CameraTarget camTargetStroke = null;

    public Animal animal { get; protected set; }

    /// <summary>
    /// Shared by all boxes, so at most one box is selected at a time. OnEnter sets it, and OnLeave
    /// (for its own box) or ResetSelected clears it.
    /// </summary>
    public static AnimalBox selected { get; protected set; }

    public string locaEmpty;

    /// <summary>
    /// Filled from outside through AddTarget. The order matters, because GetTargetByType returns
    /// the first exact match.
    /// </summary>
    private List<AnimalTarget> targets = new List<AnimalTarget>();

    [HideInInspector]
    public Transform startPos;

    public float nameHeight = 1.0f;

    /// <summary>
    /// dropzone comes from the base class. If it is unset, the DropZone on this object is used, and
    /// if neither exists the subscription throws.
    /// </summary>
    public void Awake() {
        door = GetComponentInChildren<Door>();
        if (outdoorArea != null) {
            outdoorArea.AddBox(this);
        }
        if (dropzone == null) {
            dropzone = GetComponent<DropZone>();
        }
        dropzone.OnItemDropped += OnItemDropped;
    }

    /// <summary>
    /// Target speeds are copied from the new animal's walk and run speeds before Reset sends it to
    /// the pose target. board must already be assigned, or the last call throws.
    /// </summary>
    public void SetAnimal(Animal _animal) {
        animal = _animal;
        SetTargetMoveSpeeds();
        Names.Add(transform, nameHeight, GetLocalizedName());
        Reset();
        TeldeTia.SetActiveRecursively(board.gameObject, true);
    }

    public string GetLocalizedName() {
        if (animal == null) {
            return string.Empty;
        }
        // A custom name on the animal wins; otherwise the localized text for nameLocaId is used.
        // An empty box yields an empty string.
        return string.IsNullOrEmpty(animal.props.name) ? LocalizationController.Instance.GetLocalizedValue(animal.props.nameLocaId) : animal.props.name;
    }


    [HideInInspector]
    public InspectionBoard board;


    public void UpdateName() {
        Names.ChangeName(GetLocalizedName(), transform);
    }

    /// <summary>
    /// Destroys the occupant's GameObject and removes its label. The board is hidden and the
    /// targets are reset even when the box was already empty.
    /// </summary>
    public void Clear() {
        if (animal != null) {
            GameObject.Destroy(animal.gameObject);
            animal = null;
            Names.Remove(transform);
        }
        TeldeTia.SetActiveRecursively(board.gameObject, false);
        Reset();
    }

    public void Reset() {
        foreach (AnimalTarget target in targets) {
            target.Reset();
        }

        // close door
        if (door != null) {
            // SkipAni runs only when the door was already closed. A door that was open is set to
            // closed without skipping its animation.
            bool doorWasOpen = door.open;
            door.open = false;
            if (!doorWasOpen) {
                door.SkipAni();
            }
        }

        // Only an occupied box moves an animal back; the first Pose target in the list serves as
        // the spawn point.
        if (!IsFree()) {
            // let the animal walk to the spawn point (the pose target)
            AnimalTarget target = GetTargetByType(AnimalTargetType.Pose);
            animal.SetToTarget(target);
        }
    }

    public Vector3 GetStartPos() {
        if (startPos == null) {
            Debug.LogWarning("startpos is not set, using animalbox transform for start position");
            return gameObject.transform.position;
        }
        return startPos.position;
    }

    public bool IsFree() {
        return animal == null;
    }

    private AnimalTarget GetRandomTarget() {
        // The int overload of Random.Range excludes the upper bound, so any index from 0 to
        // Count-1 can come out. An empty list makes the indexing throw.
        int randomTargetIndex = Random.Range(0, targets.Count);
        return targets[randomTargetIndex];
    }

    /// <summary>
    /// Applies its rules in order, and an earlier return skips the later rules. For example, with
    /// the box not selected, the door closed and the current target inside: suppose the random pick
    /// is an outdoor target. IsAccessingDoorFromInside is then true, so the Inside target replaces
    /// it and the animal stays in.
    /// </summary>
    public AnimalTarget GetNewTarget(AnimalTarget _currentTarget) {

        AnimalTarget newTarget = null;
        // A missing door counts as closed here, unlike in IsDoorOpen.
        bool isDoorOpen = door == null ? false : door.open;

        // no target yet, choose pose target
        if (_currentTarget == null) {
            _currentTarget = GetTargetByType(AnimalTargetType.Pose);
        }

        // skip if we are not finished with the current target
        if (_currentTarget.type == AnimalTargetType.Pose && !animal.GetFollower().IsAtTarget()) {
            return _currentTarget;
        }

        // do not allow to run although door is closed - wait at outdoor target until door is opened
        if (!isDoorOpen && _currentTarget.type == AnimalTargetType.Outdoor) {
            return GetTargetByType(AnimalTargetType.Outdoor);
        }


        // While this box has camera focus, the animal is held at the pose target.
        if (selected == this) {
             // return pose target
            newTarget = GetTargetByType(AnimalTargetType.Pose);
        } else {
            // check door state
            if (isDoorOpen) {
                // choose a random target, but on ouside side
                newTarget = GetTargetByType(AnimalTargetType.Outdoor);
            } else {
                newTarget = GetRandomTarget();
            }
        }

        // no need for special food and brush yet
        if (newTarget.type == AnimalTargetType.SpecialFood || newTarget.type == AnimalTargetType.StrokeBrush) {
            newTarget = GetTargetByType(AnimalTargetType.Pose);
        }


        // verhindere zugang von draußen
        if (IsAccessingDoorFromOutside(_currentTarget, newTarget)) {
            newTarget = GetTargetByType(isDoorOpen ? AnimalTargetType.Pose : AnimalTargetType.Outdoor);
        }

        // verhindere zugang von drinne
        if (IsAccessingDoorFromInside(_currentTarget, newTarget)) {
            newTarget = GetTargetByType(isDoorOpen ? AnimalTargetType.Pose : AnimalTargetType.Inside);
        }
     
        return newTarget;
    }

    /// <summary>
    /// Returns true only when an animal and a door exist, the door is closed, and the follower's
    /// current target is the same object as the first Door target; the objects are compared by
    /// instance id.
    /// </summary>
    public bool IsAnimalRunningThroughClosingDoor() {
        if (animal == null || door == null) return false;
        if (door.open) return false;
        TargetFollower follower = animal.GetFollower();
        AnimalTarget doorTarget = GetTargetByType(AnimalTargetType.Door);
        // this means, the target is the door target
        bool isAtLeastInFrontOfClosingDoor = follower.target.GetInstanceID() == doorTarget.GetInstanceID();
        if (isAtLeastInFrontOfClosingDoor) {
            Debug.LogWarning("animal is about to run through a closing door");
        }
        return isAtLeastInFrontOfClosingDoor;
    }


    public void AddTarget(AnimalTarget _target) {
        targets.Add(_target);
    }

    // because cat box sometimes has more than two doors
    public AnimalTarget GetTargetByType(AnimalTargetType _type, AnimalTargetType fallbackType = AnimalTargetType.undef) {

        AnimalTarget result = null;
        for (int i = 0; i < targets.Count; i++) {
            if (targets[i].type == _type) {
                return targets[i];
            }
            if (targets[i].type == fallbackType) {
                result = targets[i];
            }
        }
        if (fallbackType != AnimalTargetType.undef && result != null) {
            return result;
        }

        Debug.LogError("no target found: " + _type + " (box type:" + type + ")");
        return null;
    }

    /// <summary>
    /// True when the animal is outside now and the new target lies inside or is the door itself.
    /// </summary>
    private bool IsAccessingDoorFromOutside(AnimalTarget _currentTarget, AnimalTarget _newTarget) {
        bool isOutside = _currentTarget.IsOutside();
        bool isInside = _newTarget.IsInside();
        bool isDoor = _newTarget.IsDoor();
        return isOutside && (isInside || isDoor);
    }

    private bool IsAccessingDoorFromInside(AnimalTarget _currentTarget, AnimalTarget _newTarget) {
        bool isInside = _currentTarget.IsInside();
        bool isOutside = _newTarget.IsOutside();
        bool isDoor = _newTarget.IsDoor();
        return isInside && (isOutside || isDoor);
    }

    /// <summary>
    /// Only BoxColliders on this object and its children are switched; other collider shapes keep
    /// their state.
    /// </summary>
    public void SetCollidersEnabled(bool _enabled) {
        Collider[] colliders = gameObject.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < colliders.Length; i++) {
            colliders[i].enabled = _enabled;
        }
    }

    /// <summary>
    /// Needs animal to be set. A target flagged runInsteadOfWalk gets the run speed and every other
    /// target gets the walk speed.
    /// </summary>
    private void SetTargetMoveSpeeds() {
        foreach (AnimalTarget target in targets) {
            if (target.runInsteadOfWalk) {
                target.moveSpeed = animal.props.runSpeed;
            } else {
                target.moveSpeed = animal.props.walkSpeed;
            }
        }
    }


    // getter and setter

    public List<AnimalTarget> GetTargets () {
        // Returns the box's own list, so callers that change it change the box's targets.
        return targets;
    }

    /// <summary>
    /// Drops count only while this box is the selected click target. The item goes to the target
    /// matching its targetType, and that target's answer is returned. With no such target, the
    /// error sound plays and false is returned.
    /// </summary>
    public bool OnItemDropped(AnimalItemDefinition _item, Vector3 worldPosition = default(Vector3)) { // in box


        if (IClickTarget.selectedClickTarget != this) {
            Debug.LogWarning("cannot drop item in box which does not have the camera focus");
            return false;
        }

        AnimalTarget target = GetTargetByType(_item.targetType);
        if (target == null) {
            Debug.LogError("there is no suitable target in this box: " + _item.targetType);
            // sound
            SoundPlayer.Instance.Play(ESound.ItemOnNoTarget);
            return false;
        }

        return target.OnItemDroppedOnBox(_item);

    }

    /// <summary>
    /// Only the first Clean target is considered, and the loop returns after it either way. If its
    /// AutoClean reports true and the box has an animal, the definition's clean item is used on the
    /// animal.
    /// </summary>
    public void AutoClean() {
        for (int i = 0; i < targets.Count; i++) {
            if (targets[i].type == AnimalTargetType.Clean) {
                if (targets[i].AutoClean()) {
                    if (animal != null) {
                        animal.UseItem(animalDefinition.FindItemOfTargetType(AnimalTargetType.Clean));
                    }
                }
                return;
            }
        }
    }

    public void OnSwipe(Direction _dir) {

        // Swipes are ignored while the stroke UI state is active or about to be, or while the
        // camera is still moving.
        if (UISystem.currentState.id == UIStateID.stroke
            || UISystem.nextState.id == UIStateID.stroke
            || CamControl.IsAtTarget() == false) {
            return;
        }

        if (_dir == Direction.Left) {
            Inventory.OnClose();
            return;
        }

        // Up and Down move the camera to the previous or next linked box through that box's
        // Clickable; Right does nothing.
        GameObjectLinkedList linkedList = GetComponent<GameObjectLinkedList>();

        if (linkedList != null && linkedList.prev != null && _dir == Direction.Up) {
            CamControl.OnClickable(linkedList.prev.GetComponentInChildren<Clickable>());
        } else if (linkedList != null && linkedList.next != null && _dir == Direction.Down) {
            CamControl.OnClickable(linkedList.next.GetComponentInChildren<Clickable>());
        }
    }


    public void OnTap(GameObject _obj) {

    }

    /// <summary>
    /// Unsubscribes itself first, so it runs once per entry. The three handlers it adds are the
    /// ones OnLeave removes.
    /// </summary>
    public void OnCamAtTarget() {

        OcclusionManager.SetOcclusion(true);

        CamControl.onTransitionFinished -= OnCamAtTarget;
        SceneInput.onSwipe += OnSwipe;
        SceneInput.onTap += OnTap;
        Inventory.onLeave += OnLeave;

        if (animal != null) {
            animal.GoToBoxCenter();
            animal.SetColliderEnabled(true);
            // start sounds
            animal.GetComponent<AudioControl>().OnEnterBox();
        } else {
            // With no animal in the box, the game is asked to check the box's animal type instead.
            Game.CheckAnimalType(type);
        }


        // The audio listener is placed at the first Pose target only.
        for (int i = 0; i < targets.Count; i++) {
            if (targets[i].type == AnimalTargetType.Pose) {
                ListenerControl.OnEnterBox(targets[i].transform.position);
                break;
            }
        }
    }

    /// <summary>
    /// Clicks are refused while this box is selected and the stroke minigame runs. Otherwise the
    /// base class decides, and a clipboard click with a selected box also switches the UI to the
    /// clipboard state.
    /// </summary>
    public override bool OnClick(IClickable _clickable) {
        if (selected == this && MinigameManager.activeMinigame == MinigameType.Stroke) {
            return false;
        }

        if (!base.OnClick(_clickable)) {
            return false;
        }

        if (selected != null && _clickable != null && ((Clickable)_clickable).type == ClickableType.clipboard) {
            UISystem.SetState(UIStateID.clipboard, UIStateStyle.standard);
        }

        return true;
    }



    /// <summary>
    /// Entering the already selected box does nothing. The order is: subscribe, have the old box
    /// leave (which unsubscribes only its own handlers and saves), then take over selected. The UI
    /// moves to camStartToZooBG when coming from the adoption state, and to camStartToBox
    /// otherwise.
    /// </summary>
    public override void OnEnter() {

        if (selected == this) {
            return;
        }

        // subscribe for cam at target event
        CamControl.onTransitionFinished += OnCamAtTarget;

        // leave old box
        if (selected != null) {
            selected.OnLeave();
        }

        selected = this;

        // update state
        UISystem.SetState(UISystem.currentState.id == UIStateID.adoption ? UIStateID.camStartToZooBG : UIStateID.camStartToBox, UIStateStyle.crossfade);

        // init inventory
        Inventory.SetAllowDrag(true);
        Inventory.SetItemsFromBox(m_AnimalDefinition);

    }

    public void StartStroke(AnimalItemDefinition item) {
        MinigameManager.StartGame(MinigameType.Stroke, animal, item);
    }

    /// <summary>
    /// Unsubscribes what OnEnter and OnCamAtTarget subscribed and saves the game on every exit from
    /// a pen.
    /// </summary>
    public void OnLeave() {

        OcclusionManager.SetOcclusion(false);

        CamControl.onTransitionFinished -= OnCamAtTarget;
        SceneInput.onSwipe -= OnSwipe;
        SceneInput.onTap -= OnTap;
        Inventory.onLeave -= OnLeave;

        // A running stroke minigame is stopped, so it cannot outlive the box it belongs to.
        if (MinigameManager.activeMinigame == MinigameType.Stroke) {
            MinigameManager.StopGame();
        }

        // OnEnter calls this on the previous box while it is still selected, so this check clears
        // it there.
        if (selected == this) {
            selected = null;
        }

        if (animal != null) {
            animal.GetComponent<AudioControl>().OnLeaveBox();
            animal.SetColliderEnabled(false);
            // fix problem with cat moaning after transition to dog box
            if (animal.GetComponent<AudioSource>() != null) {
                GameObject.Destroy(animal.GetComponent<AudioSource>());
            }

        }

        ListenerControl.OnLeaveBox();
        Inventory.SetAllowDrag(false);

        SaveData.Save();
    }

    public static void ResetSelected() {
        selected = null;
    }

    /// <summary>
    /// A missing door counts as open here.
    /// </summary>
    public bool IsDoorOpen() {
        if (door == null) return true;
        return door.open;
    }
}
