using System.Collections.Generic;
using Store;
using UnityEngine;

public static partial class Example {
	/// <summary>
	/// The store's products: the premium rabbit with its own pen, a coin package, a full-upgrade
	/// bundle on offer, and the full-version and ad-free upgrades.
	/// </summary>
	static partial void BuildProducts() {
		BuildPen(AnimalType.Rabbit, 13.5f, true);
		AnimalBox rabbit = pens[AnimalType.Rabbit];
		// Runs after Build has set boxes to Dog and Cat, so the rabbit's pen becomes the third
		// box.
		factory.boxes = new List<AnimalBox>(factory.boxes) { rabbit }.ToArray();
		// Found by type; its iapID, animal_rabbit, matches the first product's id below.
		factory.typeInfos.Find(t => t.type == AnimalType.Rabbit).free = false;
		pens[AnimalType.Cat].GetComponent<GameObjectLinkedList>().next = rabbit.gameObject;
		rabbit.GetComponent<GameObjectLinkedList>().prev = pens[AnimalType.Cat].gameObject;

		objects["Store"].GetComponent<IngameStore>().items = new List<IapItem>() {
			Product("animal_rabbit", "RABBIT", StoreCategories.Animals, 1.99f, 300),
			Product("coins_500", "COINS_500", StoreCategories.Coins, 0.99f, 0, 500),
			Product("iapFullUpgrade2", "FULL_BUNDLE", StoreCategories.Bundles, 4.99f, 0, 0, "2099-12-31 23:59"),
			Product(SpecialIapType.fullVersionUpgrade.ToString(), "FULL_VERSION", StoreCategories.Bundles, 3.99f, 1000),
			Product(SpecialIapType.adsFree.ToString(), "ADS_FREE", StoreCategories.Bundles, 1.99f, 500),
		};
	}

	/// <summary>
	/// For key RABBIT the title and description ids are STORE_RABBIT and STORE_RABBIT_TEXT.
	/// </summary>
	private static IapItem Product(string id, string key, StoreCategories category, float price, int coins, int coinAmount = 0, string offerEnd = "") {
		return new IapItem() { id = id, titleId = "STORE_" + key, descriptionId = "STORE_" + key + "_TEXT", screenshot = Sprite(id), Category = category, price = price, currency = "EUR", coins = coins, coinAmount = coinAmount, offerEnd = offerEnd };
	}
}
