/*
 * Manages the in-game item bar. A fixed array of numSlots slots is mirrored by slotImages and
 * filled from a pool of pre-instantiated Items plus dedicated water and dirt bucket items. Static
 * methods work through the instance set in Init, so Init must run first. SetItemsFromBox and
 * SetItemsFromOutdoorArea fill the slots below the last one, which SetSaveData, AddDirtBucket and
 * GetSaveData use for the dirt bucket. A drag starts from a slot or from a 3D item via SceneInput
 * events subscribed while shown. It ends in OnDragEnd3D, which offers the item to a drop zone or
 * puts it back. Update keeps the stroke and brush buttons in step with the selected animal's pose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Inventory : UIGroup {
	public static AnimalItemDefinition waterBucketDefinition
	{
		get { return instance.m_WaterBucketDefinition; }
	}
	public static AnimalItemDefinition dirtBucketDefinition
	{
		get { return instance.m_DirtBucketDefinition; }
	}

	public static System.Action<DropZone, Item, bool> OnItemDrop = (a,b,c) => {};
	public static System.Action onLeave = () => {};

	public const int numSlots = 6;

	public static Inventory instance {
		get;
		protected set;
	}
	
	public Image[] slotImages;
	public Button btnToggle;
	public Button btnLeave;
	public Button btnStroke;
	public Button btnBrush;

	[SerializeField] private Item m_ItemPrefab;
	[SerializeField] private AnimalItemDefinition m_DirtBucketDefinition;
	[SerializeField] private AnimalItemDefinition m_WaterBucketDefinition;

	private Item[] slots = new Item[numSlots];
	private Item m_DirtBucket;
	private Item m_WaterBucket;

	/// <summary>
	/// Pool Items are reinitialized on every refill. SetItemsFromOutdoorArea uses indices 0 to
	/// numSlots - 2, and SetItemsFromBox uses 1 to numSlots - 3.
	/// </summary>
	private Item[] m_Pool = new Item[numSlots+1];
	private Item dragItem;
	/// <summary>
	/// -1 means the dragged item did not come from a slot.
	/// </summary>
	private int dragSlot;
	private bool strokeButtonsActive;
	private bool allowDrag;

	override public void Init() {
		// instance must be set before Reset, which reads instance's buttons.
		instance = this;
		Reset();

		for(int i = 0; i < m_Pool.Length; i++)
		{
			m_Pool[i] = Instantiate(m_ItemPrefab, transform, false);
		}

		m_DirtBucket = Instantiate(m_ItemPrefab, transform, false);
		// The dirt bucket is bound to AnimalType.None and the water bucket to AnimalType.All.
		m_DirtBucket.Init(m_DirtBucketDefinition, AnimalType.None);

		m_WaterBucket = Instantiate(m_ItemPrefab, transform, false);
		m_WaterBucket.Init(m_WaterBucketDefinition, AnimalType.All);

		base.Init();
	}
	override public void Reset() {
		SetDragItem(null, Vector3.zero, -1);
		strokeButtonsActive = false;
		instance.btnStroke.gameObject.SetActive(false);
		instance.btnBrush.gameObject.SetActive(false);
		base.Reset();
	}
	void Update() {
		CheckStrokeButtons();
	}

	public void OnButton(Button _btn) {
		OnButton(string.Empty);
		if(_btn == btnToggle) {
			// Flips the animator's "full" flag to expand or collapse the bar.
			animator.SetBool("full", !animator.GetBool("full"));
		} else if(_btn == btnLeave) {
			OnClose();
		} else if(_btn == btnStroke) {
			if(AnimalBox.selected != null && Game.tutorial.IsItemTypeAllowed(AnimalTargetType.Stroke)) {
				AnimalBox.selected.StartStroke(null);
			}
		} else if(_btn == btnBrush) {
			if( AnimalBox.selected != null ) {
				// Brushing requires the tutorial to allow the definition's brushTargetType;
				// stroking requires the Stroke type.
				if(!Game.tutorial.IsItemTypeAllowed(AnimalBox.selected.animalDefinition.brushTargetType)) {
					return;
				}
				AnimalBox.selected.StartStroke(AnimalBox.selected.animalDefinition.brush);
			}
		}
	}
	public static void OnClose() {
		// Leaving is refused while the tutorial forbids it or a UI transition runs; otherwise the
		// UI returns to ingame, onLeave fires and free camera mode is switched off.
		if(!Game.tutorial.CanLeaveBox()) {
			return;
		}
		if(UISystem.IsTransitionActive()) {
			return;
		}
		UISystem.SetState(UIStateID.ingame);
		onLeave();
		CamControl.SetFreeMode(false);
	}

	override public void Show(bool _show, UIStateID _newState, UIStateID _lastState, bool _instant) {
		if(_show) {
			// Subscribes only on the inactive-to-shown change so handlers are not added twice;
			// hiding removes them. The leave button shows only in the box, clipboard, shelf and
			// play states.
			if(!active) {
				SceneInput.onDragBegin += OnDragBegin3D;
				SceneInput.onDrag += OnDrag;
				SceneInput.onDragEnd += OnDragEnd3D;
			}
			switch(_newState) {
				case UIStateID.box:
				case UIStateID.clipboard:
				case UIStateID.shelf:
				case UIStateID.play: {
						instance.btnLeave.gameObject.SetActive(true);
						break;
					}
				case UIStateID.ingame: {
						instance.btnLeave.gameObject.SetActive(false);
						break;
					}
				default: {
						instance.btnLeave.gameObject.SetActive(false);
						break;
					}
			}
		} else {
			SceneInput.onDragBegin -= OnDragBegin3D;
			SceneInput.onDrag -= OnDrag;
			SceneInput.onDragEnd -= OnDragEnd3D;
			instance.btnLeave.gameObject.SetActive(false);
		}
		base.Show(_show, _newState, _lastState, _instant);
	}
	public static void Cleanup() {
		for(int i = 0; i < numSlots; i++) {
			SetItem(null, i);
		}
	}

	public static void SetItem(Item _item, int _slot) {
		// Out-of-range slots, including -1 from GetFreeSlotIndex, are ignored; a null item hides
		// the slot image.
		if(_slot < 0 || _slot >= instance.slots.Length) {
			return;
		}
		instance.slots[_slot] = _item;
		instance.slotImages[_slot].gameObject.SetActive(_item != null);
		if(instance.slots[_slot] != null) {
			instance.slotImages[_slot].sprite = instance.slots[_slot].definition.icon;
		}
	}
	public static void SetSaveData(bool dirtInInventory) {
		if(dirtInInventory) {
			SetItem(instance.m_DirtBucket, instance.slots.Length - 1);
		}
	}
	public static bool GetSaveData() {
		// True when the last slot holds any item.
		return instance.slots[instance.slots.Length - 1] != null;
	}
	public static int GetFreeSlotIndex() {
		for(int i = 0; i < instance.slots.Length; i++) {
			if(instance.slots[i] == null) {
				return i;
			}
		}
		return -1;
	}
	public static int GetFreeSlotsCount() {
		int ret = 0;
		for(int i = 0; i < instance.slots.Length; i++) {
			if(instance.slots[i] == null) {
				ret++;
			}
		}
		return ret;
	}
	/// <summary>
	/// Always returns true, overwriting whatever occupies the last slot.
	/// </summary>
	public static bool AddDirtBucket() {
		int dirtSlot = instance.slots.Length - 1;
		if(instance.slots[dirtSlot] == instance.m_DirtBucket) {
			return true;
		}
		SetItem(instance.m_DirtBucket, dirtSlot);
		return true;
	}

	public void OnItemDragBegin(int _index) {
		// The item leaves its slot for the whole drag and is ignored while dragging is disallowed
		// or another drag runs.
		if(!allowDrag || dragItem != null) {
			return;
		}
		SetDragItem(slots[_index], slotImages[_index].rectTransform.position, _index);
		instance.slotImages[_index].gameObject.SetActive(false);
		slots[_index] = null;
	}
	public void OnItemDrag(BaseEventData _data) {
		if(dragItem == null) {
			return;
		}
		PointerEventData data = (PointerEventData)_data;
		// The previous pointer position is rebuilt as position minus delta.
		OnDrag(data.position, data.position - data.delta, null);
	}
	public void OnItemDragEnd(BaseEventData _data) {
		if(dragItem == null) {
			return;
		}
		PointerEventData data = (PointerEventData)_data;
		OnDragEnd3D(data.position, SceneInput.RaycastItemDrop(data.position.x, data.position.y), null);
	}
	public void OnDragBegin3D(Vector2 _pos, Vector2 _posPrev, IClickable _clickable) {
		Item item = null;
		// Only an exact Item target starts a drag, with dragSlot -1.
		if(_clickable != null && _clickable.target != null && _clickable.target.GetType() == typeof(Item)) {
			item = (Item)_clickable.target;
		}
		if(item != null && dragItem == null) {
			SetDragItem(item, _pos, -1);
		}
	}
	public void OnDrag(Vector2 _pos, Vector2 _posPrev, IClickable _dragObj) {
		if(dragItem != null) {
			UISystem.ShowDragItem(true, _pos);
		}
	}
	/// <summary>
	/// A successful drop ends the drag. Otherwise an item from slot 2 returns to slot 2 if it is
	/// still empty, or goes to the first free slot if it is not; an item dragged from the scene is
	/// simply released.
	/// </summary>
	public void OnDragEnd3D(Vector2 _pos, GameObject _targetObj, IClickable _dragObj) {
		if(dragItem != null) {
			if(_targetObj != null) {
				Clickable c = _targetObj.GetComponent<Clickable>();
				if(c != null && c.target != null) {
					// The ClickTarget's own dropzone wins; the target object's DropZone component
					// is the fallback.
					DropZone dropzone = ((ClickTarget)c.target).dropzone;
					if(dropzone == null) {
						dropzone = c.target.gameObject.GetComponent<DropZone>();
					}
					if(dragItem.OnItemDropped(dropzone)) {
						SetDragItem(null, Vector2.zero, -1);
					}
				}
			}
			if(dragItem != null) {
				if(dragSlot >= 0 && slots[dragSlot] != null) {
					SetItem(dragItem, GetFreeSlotIndex());
				} else if(dragSlot >= 0 && slots[dragSlot] == null) {
					SetItem(dragItem, dragSlot);
				}
				SetDragItem(null, Vector3.zero, -1);
			}
		}
	}

	/// <summary>
	/// A non-null item sets the drag preview icon and localized label; null hides the preview.
	/// </summary>
	private void SetDragItem(Item _item, Vector3 _pos, int _dragSlot) {
		dragSlot = _dragSlot;
		dragItem = _item;
		if(_item != null) {
			UISystem.SetDragItemData(_item.definition.icon, LocalizationController.Instance.GetLocalizedValue(_item.definition.loca));
		}
		UISystem.ShowDragItem(_item != null, _pos);
	}

	public static bool IsDirtBucketInInventory() {
		// Scans every slot for the dirt bucket itself, unlike GetSaveData, which checks only
		// whether the last slot is occupied.
		for(int i = instance.slots.Length - 1; i > -1; i--) {
			if(instance.slots[i] == instance.m_DirtBucket) {
				return true;
			}
		}
		return false;
	}

	public override bool OnBack() {
		OnClose();
		return true;
	}

	/// <summary>
	/// Runs every frame from Update. The buttons appear when the selected animal's follower target
	/// becomes Pose and hide when that stops or the selection goes.
	/// </summary>
	private void CheckStrokeButtons() {
		if(strokeButtonsActive) {
			if(AnimalBox.selected == null || AnimalBox.selected.animal == null || AnimalBox.selected.animal.GetFollowerTarget() != AnimalTargetType.Pose) {
				instance.btnStroke.gameObject.SetActive(false);
				instance.btnBrush.gameObject.SetActive(false);
				strokeButtonsActive = false;
			}
		} else if(!strokeButtonsActive && AnimalBox.selected != null && AnimalBox.selected.animal != null && AnimalBox.selected.animal.GetFollowerTarget() == AnimalTargetType.Pose) {
            strokeButtonsActive = true;
			// Stroke needs a stroke camera target, and Brush needs a brushable definition.
			instance.btnStroke.gameObject.SetActive(AnimalBox.selected.camTargetStroke != null);
			instance.btnBrush.gameObject.SetActive(AnimalBox.selected.animalDefinition.brushable);
		}
	}
	public static void SetAllowDrag(bool _allow) {
		// Dragging is forced on when the next UI state is box, and the same value expands or
		// collapses the bar.
		if(UISystem.nextState.id == UIStateID.box) {
			_allow = true;
		}
		instance.allowDrag = _allow;
		instance.animator.SetBool("full", _allow);
	}
	/// <summary>
	/// Slot 0 holds the water bucket, and slots 1 to numSlots - 3 take the items of the definition
	/// that do not have the Play target type, in order (the Play items are offered outdoors). The
	/// slots from numSlots - 2 upward are left unchanged.
	/// </summary>
	public static void SetItemsFromBox(AnimalDefinition definition) {
		int itemIndex = 0;
		SetItem(instance.m_WaterBucket, 0);

		for(int i = 1; i < numSlots - 2; i++) {
			Item item = instance.m_Pool[i];
			// Moves past Play items until another item is found; itemIndex++ below stops the same item from
			// filling two slots.
			for(; itemIndex < definition.items.Count; itemIndex++) {
				if(definition.items[itemIndex].targetType != AnimalTargetType.Play)
				{
					break;
				}
			}
			if(itemIndex < definition.items.Count) {
				item.Init(definition.items[itemIndex], definition.animalType);
			} else {
				item = null;
			}
			SetItem(item, i);
			itemIndex++;
		}
	}
	public static void SetItemsFromOutdoorArea(List<AnimalBox> connectedBoxes) {
		int slot = 0;
		List<AnimalType> usedTypes = new List<AnimalType>();
		// Each animal type is used once, so several boxes of one type add its Play items only
		// once. Slots left over below the dirt-bucket slot are cleared.
		foreach(AnimalBox box in connectedBoxes) {
			if(usedTypes.Contains(box.type)) {
				continue;
			}
			usedTypes.Add(box.type);
			foreach(AnimalItemDefinition item in box.animalDefinition.items) {
				if(item.targetType != AnimalTargetType.Play) {
					continue;
				}
				Item poolItem = instance.m_Pool[slot];
				poolItem.Init(item, box.animalDefinition.animalType);
				SetItem(poolItem, slot++);
				// Stops before the dirt-bucket slot at numSlots - 1.
				if(slot >= numSlots-1) {
					break;
				}
			}
			if(slot >= numSlots - 1) {
				break;
			}
		}
		for(; slot < numSlots-1; slot++) {
			SetItem(null, slot);
		}
	}
}
