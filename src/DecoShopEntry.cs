/*
 * Shows one decoration in the shop list. Its name, price, icon and badges come from a
 * DecoItemInfo. Each ConditionalElement shows or hides its object by the entry's DecoState.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ConditionalElement {
	public GameObject obj;
	public bool standard;
	public bool purchased;
	public bool lowCoins;

	public void SetState(DecoState _state) {
		// Preview counts as standard, so an entry looks unchanged while its decoration is being
		// previewed.
		obj.SetActive(
		            (standard && (_state == DecoState.standard || _state == DecoState.preview))
		            || (purchased && _state == DecoState.purchased)
		            || (lowCoins && _state == DecoState.lowCoins)
		);
	}
}

public class DecoShopEntry : MonoBehaviour {
	public ConditionalElement[] conditionalElements;

	public Text txtName;
	public Text txtPriceOK;
	public Text txtPriceLow;
	public Image icon;
	public GameObject indicatorMusic;
	public GameObject indicatorNew;

	private DecoItemInfo info;

	public DecoState state { get; protected set; }

	void Start () {
	}
	
	void Update () {
	}

	public void Init(DecoItemInfo _info) {
		info = _info;

		txtPriceOK.text = info.price.ToString();
		// Both price labels get the same text, and the state-driven elements decide which one is
		// visible.
		txtPriceLow.text = info.price.ToString();
		txtName.text = LocalizationController.Instance.GetLocalizedValue("DECO_" + info.locaID);
		icon.sprite = info.icon;
		indicatorMusic.SetActive(info.obj.specialType == DecoTypeSpecial.music);

		SetState(info.state, _info.isNew);
	}

	public void SetState(DecoState _state, bool _isNew) {
		for (int i = 0; i < conditionalElements.Length; ++i) {
			conditionalElements[i].SetState(_state);
		}

		indicatorNew.SetActive(_isNew);

		state = _state;
	}
}
