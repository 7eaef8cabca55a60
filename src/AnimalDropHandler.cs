/*
 * Handles items dropped directly onto an animal. Any item other than special food is passed on to
 * the animal's box. Special food is accepted only if it suits the box's animal definition, the
 * tutorial allows it, and the animal stands still at its pose or special-food target. The animal
 * is then redirected to the SpecialFood target, its current animation is skipped, and the item is
 * used.
 */
using UnityEngine;

public class AnimalDropHandler : ClickTarget {

    private Animal animal;

    public void Awake() {
        animal = GetComponent<Animal>();
        if (dropzone == null) {
            dropzone = GetComponent<DropZone>();
        }
        dropzone.OnItemDropped += OnItemDropped;
    }

    public bool OnItemDropped(AnimalItemDefinition item, Vector3 worldPosition = default(Vector3)) {
        if (item.targetType != AnimalTargetType.SpecialFood) {
            // pass to animal box when other than special food
            return animal.GetBox().OnItemDropped(item);
        }

        if (!item.IsForAnimal(animal.GetBox().animalDefinition) || Game.tutorial.IsItemTypeAllowed(item.targetType) == false) {
            SoundPlayer.Instance.Play(ESound.ItemOnNoTarget);
            return false;
        }

        AnimalTarget target = animal.GetFollower().target;
        AnimalTargetType currentTargetType = target != null ? target.type : AnimalTargetType.undef;
        // Dropping special food again while the animal is already at the SpecialFood target is
        // accepted.
        bool isAcceptable = target != null && (currentTargetType == AnimalTargetType.Pose || currentTargetType == AnimalTargetType.SpecialFood);
        if (!isAcceptable || animal.GetFollower().IsAtTarget() == false) {
            return false;
        }
        PushAnimalToTarget(AnimalTargetType.SpecialFood);
        animal.UseItem(item);
        return true;
    }

    /// <summary>
    /// Setting the follower's target directly bypasses GetNewTarget; the undef fallback means a
    /// missing target leaves the follower with null.
    /// </summary>
    private void PushAnimalToTarget(AnimalTargetType _targetType) {
        AnimalBox box = animal.GetBox();
        AnimalTarget target = box.GetTargetByType(_targetType, AnimalTargetType.undef);
        animal.GetFollower().target = target;
        animal.GetComponent<AnimationQueue>().SkipAnimation();
    }

}
