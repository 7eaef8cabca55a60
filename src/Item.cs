/*
 * Draggable scene item that carries an item definition and animal type and decides what happens
 * when it is dropped. The drop result is always reported to Inventory, and the return value tells
 * the caller whether the item object should be destroyed.
 */
using UnityEngine;


public class Item : ClickTarget
{
    public AnimalItemDefinition definition { get; private set; }

    public AnimalType animalType { get; private set; }


	/// <summary>
	/// Must run before any drop, because OnItemDropped reads definition.targetType.
	/// </summary>
	public void Init (AnimalItemDefinition _definition, AnimalType _animalType) {
        definition = _definition;
        animalType = _animalType;
	}

    public bool OnItemDropped(DropZone _dropZone)
    {
		// A null drop zone is treated as Unknown, which reports a failed drop and does not destroy
		// the item.
		DropZoneType dropZoneType = _dropZone != null? _dropZone.dropZoneType : DropZoneType.Unknown;



        bool _wasDropped = false;
        bool _destroy = false;

        switch (dropZoneType)
        {
            // Only Dirt items are accepted here, and only while the tutorial allows shelf drops.
            // An accepted drop plays a sound, counts toward the waste-to-bin achievement and marks
            // the item for destruction; anything else plays the cancel sound.
            case DropZoneType.Shelf:
                {
                    //only allowed for waste
					if (Game.tutorial.CanDropOnShelf && definition.targetType == AnimalTargetType.Dirt) {
						SoundPlayer.Instance.Play(ESound.YellowWaste, _dropZone.transform.position);
						SaveData.currentData.achievementData.numPutWasteToBin++;
						Achievements.OnEvent(AchievementType.wasteToBin);
						_wasDropped = true;
						_destroy = true;
					}
                    else
                    {
						SoundPlayer.Instance.Play(ESound.Cancel);
                        _wasDropped = false;
                        _destroy = false;
                        break;
                    }
                    break;
                }
            case DropZoneType.Custom:
                // Custom zones decide acceptance through their own handler, using the current
                // input hit point, and the item is never destroyed on this path.
                _wasDropped = _dropZone.OnItemDrop(definition, SceneInput.hitInfo.point);
                _destroy = false;
                break;
            case DropZoneType.Unknown:
            default:
                break;
        }

        Inventory.OnItemDrop(_dropZone, this, _wasDropped);

        return _destroy;
    }

	/// <summary>
	/// Returns the base result unchanged.
	/// </summary>
	public override bool OnClick(IClickable _clickable)
	{
		// since drag'n'drop is implemented via click events we have to forward this to the base
		if (base.OnClick(_clickable) == false) {
			return false;
		}
		return true;
	}
}
