using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The deco shop's part of the scene: the decorations under the container, their shop items and the
/// entry prefab's parts.
/// </summary>
public static partial class Example {
	static partial void BuildDeco() {
		DecoItemInfo radio = Deco("deco_radio", 120, 2, -2f);
		GameObject r = objects["deco_radio"];
		r.GetComponent<DecoObject>().specialType = DecoTypeSpecial.music;
		AudioSource music = r.AddComponent<AudioSource>();
		music.clip = Clip("music");
		music.loop = true;
		r.AddComponent<MuteButton3D>().music = music;
		DecoItemInfo gnome = Deco("deco_gnome", 0, -1, 2f);
		gnome.Sellable = false;
		decoShop.items = new DecoItemInfo[] { radio, Deco("deco_tree", 10, 0, -1f), Deco("deco_bench", 40, 1, 1f), gnome };

		DecoShopEntry entry = decoShop.entryPrefab.GetComponent<DecoShopEntry>();
		GameObject e = entry.gameObject;
		GameObject ok = Obj("DecoPriceOK", e), low = Obj("DecoPriceLow", e), bought = Obj("DecoBought", e);
		entry.conditionalElements = new ConditionalElement[] {
			new ConditionalElement() { obj = ok, standard = true },
			new ConditionalElement() { obj = low, lowCoins = true },
			new ConditionalElement() { obj = bought, purchased = true },
		};
		entry.txtName = Label("DecoName", e);
		entry.txtPriceOK = Label("DecoPrice", ok);
		entry.txtPriceLow = Label("DecoPrice", low);
		entry.icon = New<Image>("DecoIcon", e);
		entry.indicatorMusic = Obj("DecoMusic", e);
		entry.indicatorNew = Obj("DecoNew", e);
	}

	/// <summary>
	/// A decoration in the scene, with its preview camera and particles, and its shop item.
	/// </summary>
	private static DecoItemInfo Deco(string id, int price, int idOld, float x) {
		DecoObject deco = New<DecoObject>(id, objects["Decorations"]);
		deco.id = id;
		deco.transform.position = new Vector3(x, 3f, 0f);
		CamTarget("decoCam", deco.gameObject, new Vector3(0f, 0f, -4f));
		New<ParticleSystem>("decoParticles", deco.gameObject);
		return new DecoItemInfo() { id = id, locaID = id.Substring(5).ToUpper(), price = price, icon = Sprite(id), idOld = idOld };
	}
}
