/*
 * Runs the decoration shop panel as a singleton. It restores purchase state from save data, builds
 * one entry per sellable item and sizes the scroll grid to fit. On each show it works out which
 * items are affordable and reorders the entries. Picking an entry previews the decoration through
 * the preview camera and asks for a purchase, and the popup callback commits or reverts it.
 * onNewItems reports how many sellable items are still unseen.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DecoShop : UIGroup {
	/// <summary>
	/// Starts as an empty handler so callers can invoke it without a null check.
	/// </summary>
	public static System.Action<int> onNewItems = _=>{};

	public static DecoShop instance { get; protected set; }

	public DecoItemInfo[] items;
	public GameObject entryPrefab;
	public Transform entryParent;
	public Text txtCoins;

	private DecoItemInfo selectedItem;

	public override void Init() {
		instance = this;

		entryPrefab.SetActive(false);

		for (int i = 0; i < instance.items.Length; ++i) {
			instance.items[i].Init();
		}

		txtCoins.text = SaveData.coins.ToString();
		SaveData.OnCoinsUpdated += OnCoinsUpdated;

		// Every item starts as standard and new until real save data is applied.
		SetSaveData(null, 0);

		base.Init();
	}

	public override void Reset() {
		base.Reset();
	}

	public static void SetSaveData(DecoItemSavedata[] _data, int _oldData) {
		// Legacy data is a bitmask indexed by idOld. For example, idOld 2 with _oldData 5 (binary
		// 101) finds bit 2 set, so that item is purchased. Items with a negative idOld are never
		// purchased this way. This branch writes state directly and leaves isNew unchanged.
		if (_oldData != 0) {
			for (int i = 0; i < instance.items.Length; ++i) {
				instance.items[i].state = (instance.items[i].idOld >= 0 && (_oldData & (1 << instance.items[i].idOld)) != 0) ? DecoState.purchased : DecoState.standard;
			}
		}
		else if (_data != null) {
			for (int i = 0; i < instance.items.Length; ++i) {
				bool found = false;

				for (int j = 0; j < _data.Length; ++j) {
					if (instance.items[i].id.Equals(_data[j].id)) {
						instance.items[i].SetState(_data[j].purchased ? DecoState.purchased : DecoState.standard, !_data[j].shown);
						found = true;
						break;
					}
				}

				// Items missing from the save become standard and not new.
				if (!found) {
					instance.items[i].SetState(DecoState.standard, false);
				}
			}
		}
		else {
			for (int i = 0; i < instance.items.Length; ++i) {
				instance.items[i].SetState(DecoState.standard, true);
			}
		}

		for (int i = 0; i < instance.items.Length; ++i) {
			if (instance.items[i].Sellable) {
				// Entries are made only for sellable items, but every item's scene object gets its
				// state, so unsellable decorations can still appear as purchased.
				instance.items[i].CreateEntry(instance.entryPrefab, instance.entryParent, instance.items[i].state);
			}
			instance.items[i].obj.SetState(instance.items[i].state);
		}

		onNewItems(GetNumNewItems());

		// adapt scrollRect to number of items
		GridLayoutGroup mGrid = instance.GetComponentInChildren<GridLayoutGroup>(true);
		RectTransform mRect = mGrid.GetComponent<RectTransform>();
		// The grid assumes three columns. For example, 7 items for sale give 3 rows, so the height
		// is the padding plus 3 cells plus 2 spacings.
		int numRows = Mathf.CeilToInt(System.Array.FindAll(instance.items, x => x.Sellable).Length / 3.0f);

		float cHeight = mGrid.padding.top + mGrid.padding.bottom  + numRows * mGrid.cellSize.y + (numRows - 1) * mGrid.spacing.y;
		mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, cHeight);

	}

	public static int GetNumNewItems() {
		if (instance == null) {
			return 0;
		}

		int result = 0;

		for (int i = 0; i < instance.items.Length; ++i) {
			// Only sellable items count, since only they have a visible entry.
			if (instance.items[i].isNew && instance.items[i].Sellable) {
				++result;
			}
		}

		return result;
	}

	public static DecoItemSavedata[] GetSaveData() {
		DecoItemSavedata[] save = new DecoItemSavedata[instance.items.Length];
		for (int i = 0; i < instance.items.Length; ++i) {
			save[i] = instance.items[i].GetSaveData();
		}

		return save;
	}

	public static DecoItemInfo GetItem(string _id) {
		for (int i = 0; i < instance.items.Length; ++i) {
			if (instance.items[i].id.Equals(_id)) {
				return instance.items[i];
			}
		}

		return null;
	}

	public void OnClose() {
		SoundPlayer.Instance.Play(ESound.click);

		UISystem.RevertAdditiveState(UIStateID.decoShop, false);
	}

	public void OnItem(DecoShopEntry _entry) {
		selectedItem = null;

		for (int i = 0; i < items.Length; ++i) {
			if (items[i].shopEntry == _entry) {
				selectedItem = items[i];
				break;
			}
		}

		selectedItem.SetState(DecoState.preview);

		Game.previewCamera.gameObject.SetActive(true);
		selectedItem.obj.camTarget.Apply(Game.previewCamera);

		// The reply arrives in OnConfirmed, which relies on selectedItem staying set until then.
		UISystem.ShowPopup(PopupType.buyDeco, new string[] { selectedItem.price.ToString() }, selectedItem.icon, OnConfirmed);
		SoundPlayer.Instance.Play(ESound.decoView);
	}

	public void OnConfirmed(PopupRetval _retval) {
		Game.previewCamera.gameObject.SetActive(false);
		// Any answer other than yes puts the item back to standard, even if it had been lowCoins
		// before the preview.
		selectedItem.SetState(_retval == PopupRetval.yes ? DecoState.purchased : DecoState.standard);

		if (_retval == PopupRetval.yes) {
			// Coins are only deducted here. Affordability was already decided by CalculateStates.
			SaveData.AddCoins(-selectedItem.price);
			SoundPlayer.Instance.Play(ESound.decoBuy);
			Achievements.OnEvent(AchievementType.decoBought);
			AnalyticsHelper.OnPurchaseHandler(selectedItem.id,true);
		}
	}

	public override void Show(bool _show, UIStateID _newState, UIStateID _lastState, bool _instant) {
		if (_show) {
			// States are worked out first because the reordering below sorts by them.
			CalculateStates(SaveData.coins);
			
			// allow disabled deco to prepare
			for (int i = 0; i < items.Length; ++i) {
				items[i].OnShow(_show);
			}

			// reorder items. New ones on top
			for (int i = 0; i < items.Length; ++i) {
				if (items[i].isNew && items[i].Sellable) {
                                    items[i].shopEntry.transform.SetAsFirstSibling();

				}
			}
			// affordable items behind
			for (int i = 0; i < items.Length; ++i) {
				if (items[i].state == DecoState.standard && items[i].Sellable) {
                                    items[i].shopEntry.transform.SetAsLastSibling();

				}
			}
			// too expensive at the bottom
			for (int i = 0; i < items.Length; ++i) {
				if (items[i].state == DecoState.lowCoins && items[i].Sellable) {
                                    items[i].shopEntry.transform.SetAsLastSibling();
				}
			}

                        // bought last
			for (int i = 0; i < items.Length; ++i) {
				if (items[i].state == DecoState.purchased && items[i].Sellable) {
                                    items[i].shopEntry.transform.SetAsLastSibling();

				}
			}
		} else {
			// let previewed deco stop its particles
			for (int i = 0; i < items.Length; ++i) {
				items[i].OnShow(_show);
			}
		}

		Game.previewCamera.gameObject.SetActive(false);


		base.Show(_show, _newState, _lastState, _instant);

		// reset scrollRect to show reordered items
		if (_show) {
			ScrollRect sRect = GetComponentInChildren<ScrollRect>(true);
			if (sRect != null) {
				// A value of 1 scrolls to the top.
				sRect.verticalNormalizedPosition = 1;
			}

			sRect.velocity = Vector2.zero;
		}
	}

	public void OnCoinsUpdated(int _coins) {
		txtCoins.text = _coins.ToString();
		
		// While the shop is hidden, only the coin label is updated. States are worked out again on
		// the next Show.
		if (active) {
			CalculateStates(_coins);
		}
	}

	private void CalculateStates(int _coins) {
		for (int i = 0; i < items.Length; ++i) {
			if (items[i].state == DecoState.purchased) {
				items[i].SetState(DecoState.purchased, items[i].isNew);
			}
			else {
				// During the tutorial, only the tutorial's chosen item counts as affordable,
				// whatever the coin balance.
				if(Game.tutorial.IsActive)
				    items[i].SetState(Game.tutorial.BuyableDecoID != items[i].id ? DecoState.lowCoins : DecoState.standard, items[i].isNew);
				else
				    items[i].SetState(items[i].price > _coins ? DecoState.lowCoins : DecoState.standard, items[i].isNew);
			}
		}
	}

	public override bool OnBack() {
		if (animator.GetBool("show")) {
			OnClose();
			return true;
		}

		return false;
	}

	public override void OnAnimEvent(UIAnimEventType _type) {
		// Once the hide animation finishes, every item counts as seen, and listeners are told that
		// no new items remain.
		if (_type == UIAnimEventType.hidden) {
			for (int i = 0; i < items.Length; ++i) {
				items[i].isNew = false;
			}

			onNewItems(0);
		}

		base.OnAnimEvent(_type);
	}
}
