/*
 * Checks the in-game store. The tests cover what each category lists, the selected product's text,
 * countdown and buttons, buying with coins through a yes/no or OK popup, buying with money through
 * Billing, restoring, and the locked rabbit pen that opens the store. Shown joins the visible
 * entry ids and the selected screenshot's name into one string, so a single assert covers both the
 * list and the selection. Buttons gives three flags in order: buy, buy with coins, bought.
 */
using System.Collections.Generic;
using System.Linq;
using Store;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests {
	private readonly string m_Save = Example.TempDir();

	private static IngameStoreUI UI { get { return Example.objects["Store"].GetComponent<IngameStoreUI>(); } }
	private static IngameStoreSelection Selection { get { return UI.selection; } }
	private static IngameStorePopup Popup { get { return IngameStoreUI.CoinsPopup; } }
	private static AnimalBox Pen { get { return Example.pens[Rabbit]; } }
	private const AnimalType Rabbit = AnimalType.Rabbit;
	/// <summary>
	/// The store UI's listEntries field.
	/// </summary>
	private static List<IngameStoreEntry> Entries { get { return Example.Get<List<IngameStoreEntry>>(UI, "listEntries"); } }

	private static IngameStoreEntry Entry(string id) {
		return Entries.First(e => e.id == id);
	}

	private static string Shown() {
		// For example "animal_rabbit > animal_rabbit": one visible entry, with its screenshot
		// selected.
		return string.Join(" ", Entries.Where(e => e.gameObject.activeSelf).Select(e => e.id)) + " > " + Selection.screenshot.sprite.name;
	}

	/// <summary>Taps the product's entry in its category.</summary>
	private static void Pick(string id) {
		UI.ShowCategory(IngameStore.GetItem(id).Category);
		Entry(id).OnClick();
	}

	private static bool[] Active(params GameObject[] objects) {
		return objects.Select(o => o.activeSelf).ToArray();
	}

	/// <summary>Buy, buy with coins, bought.</summary>
	private static bool[] Buttons() {
		return Active(Selection.btnBuy.gameObject, Selection.btnBuyCoins.gameObject, Selection.bought);
	}

	[Fact]
	public void TheStoreOpensOnItsCategoryAndShowsTheSelectedProduct() {
		Player.Play(m_Save);
		IngameStore.SetNewItemCount(2);
		IngameStoreUI.Show();
		// The store opens on the highlighted rabbit product with no countdown; both buy buttons
		// show and the coin price reads 300.
		Assert.True(IngameStoreUI.show && Entry("animal_rabbit").highlight.activeSelf && !Selection.countdown.activeSelf);
		Assert.Equal("animal_rabbit > animal_rabbit", Shown());
		Assert.StartsWith("Open the rabbit pen", Selection.textStandard.text);
		Assert.Equal(new[] { true, true, false }, Buttons());
		Assert.Equal("300", Selection.textBtnBuyCoins.text);

		UI.ShowCategoryBundles();
		// Bundles lists three entries; the first shows a countdown with hours of two or more
		// digits and can only be bought with money.
		Assert.Equal("iapFullUpgrade2 fullVersionUpgrade adsFree > iapFullUpgrade2", Shown());
		Assert.True(Selection.countdown.activeSelf && Selection.textWithCountdown.gameObject.activeSelf);
		Assert.Matches(@"^\d{2,}:\d\d:\d\d$", Selection.textCountdown.text);
		Assert.Equal(new[] { true, false, false }, Buttons());
		Entry("adsFree").OnClick();
		Assert.EndsWith("> adsFree", Shown());
		Assert.False(Entry("iapFullUpgrade2").highlight.activeSelf || Selection.countdown.activeSelf);
		Assert.Equal(new[] { true, true, false }, Buttons());

		// Closing resets the new item count; Show with an id opens on that product.
		UI.OnClick(UI.btnClose);
		Assert.False(IngameStoreUI.show);
		Assert.Equal(0, IngameStore.newItemCount);
		IngameStoreUI.Show("coins_500");
		Assert.Equal("coins_500 > coins_500", Shown());
	}

	[Fact]
	public void BuyingWithCoinsAsksTakesTheCoinsAndHandsTheProductOn() {
		Player.Play(m_Save);
		// Sets the coins to exactly 200, below the rabbit's 300, so buying shows only OK and
		// grants nothing.
		SaveData.AddCoins(200 - SaveData.coins);
		IngameStoreUI.Show();
		Selection.OnBuy(true);
		Assert.Equal(new[] { false, false, true }, Active(Popup.btnYes, Popup.btnNo, Popup.btnOK));
		Popup.OnClick("ok");
		Assert.False(IngameStore.IsPurchased("animal_rabbit"));
		// 200 plus 1600 is 1800; no keeps them and hides the popup, and yes takes 1000 for the
		// full version, leaving 800.
		SaveData.AddCoins(1600);
		Pick("fullVersionUpgrade");
		Selection.OnBuy(true);
		Assert.Equal(new[] { true, true, false }, Active(Popup.btnYes, Popup.btnNo, Popup.btnOK));
		Popup.OnClick("no");
		Assert.False(Popup.animator.GetBool("show"));
		Assert.Equal(1800, SaveData.coins);
		Selection.OnBuy(true);
		Popup.OnClick("yes");
		Assert.Equal(800, SaveData.coins);
		// The full version also allows the rabbit kind.
		Assert.True(SpecialIapHandler.fullVersionActive && Example.factory.IsTypeAllowed(Rabbit));
		Assert.Equal(new[] { false, false, true }, Buttons());

		// Ads free and the rabbit use up the remaining 800 coins, and a rabbit moves into its pen.
		foreach(string id in new[] { "adsFree", "animal_rabbit" }) {
			Pick(id);
			Selection.OnBuy(true);
			Popup.OnClick("yes");
		}
		Assert.True(SpecialIapHandler.adsDisabled);
		Assert.Equal(0, SaveData.coins);
		Assert.Equal(Rabbit, Pen.animal.props.properties.animalType);
		Assert.True(Entry("animal_rabbit").bought.activeSelf);

		// Coins can't be bought with coins, so yes leaves 0; once MarkPaid is called, the money
		// purchase adds 500 and logs it once.
		Pick("coins_500");
		Selection.OnBuy(true);
		Popup.OnClick("yes");
		Assert.Equal(0, SaveData.coins);
		Billing.MarkPaid("coins_500");
		Selection.OnBuy(false);
		Assert.Equal(500, SaveData.coins);
		Assert.Equal("500", UI.textCoins.text);
		Assert.Equal(new[] { "coins_500" }, Facebook.FB.loggedPurchases);
		// Coins remain buyable, so only the buy button shows.
		Assert.Equal(new[] { true, false, false }, Buttons());
		Host.Quit();

		// After the restart the three unlocks return in the order they were bought, and the coins
		// stay at 500.
		Player.Play(m_Save);
		Assert.Equal(new[] { "fullVersionUpgrade", "adsFree", "animal_rabbit" }, IngameStore.GetPurchasedIAPs());
		Assert.True(SpecialIapHandler.fullVersionActive && SpecialIapHandler.adsDisabled);
		Assert.NotNull(Pen.animal);
		Assert.Equal(500, SaveData.coins);
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void BuyingWithMoneyUnpaidGrantsNothingAndRestoreRestoresNothing() {
		Player.Play(m_Save);
		int coins = SaveData.coins;
		IngameStoreUI.Show();
		// Without a paid mark the request is recorded, but nothing is granted and the store is not
		// left busy.
		Selection.OnBuy(false);
		Assert.Equal(new[] { "animal_rabbit" }, Billing.purchaseRequests);
		Assert.False(IngameStore.busy || IngameStore.IsPurchased("animal_rabbit"));
		Assert.True(Pen.IsFree() && coins == SaveData.coins);
		Assert.Equal(new[] { true, true, false }, Buttons());

		UI.OnClick(UI.btnRestore);
		Assert.Equal(1, Billing.restoreRequests);
		Assert.False(IngameStore.busy);
		Assert.Empty(IngameStore.GetPurchasedIAPs());
		// Restore finds nothing, and the list keeps its five entries.
		Assert.Equal(5, Entries.Count);
	}

	[Fact]
	public void AnEmptyLockedPenOpensTheStoreOnItsKindOnceTheTutorialIsDone() {
		Example.Start(m_Save);
		AnimalFactory factory = Example.factory;
		// During the tutorial the rabbit check fails without opening the store.
		Assert.False(Game.CheckAnimalType(Rabbit) || IngameStoreUI.show);
		Player.FinishTutorial();
		Assert.False(factory.IsTypeAllowed(Rabbit) || factory.HasPurchasedPremiumType(Rabbit));
		Assert.True(factory.IsPremiumType(Rabbit));
		Assert.Equal(new[] { AnimalType.Dog, AnimalType.Cat }, factory.GetAllowedAnimalTypes());

		AnimalBox cat = Example.pens[AnimalType.Cat];
		Example.Tap(cat.gameObject);
		Assert.True(Example.RunUntil(() => AnimalBox.selected == cat && CamControl.IsAtTarget()));
		// A drag from the cat pen view selects the rabbit pen, and because it is locked and empty
		// the store opens on animal_rabbit.
		Example.Drag(new Vector2(640f, 700f), new Vector2(640f, 300f));
		Assert.True(Example.RunUntil(() => IngameStoreUI.show));
		Assert.Same(Pen, AnimalBox.selected);
		Assert.EndsWith("> animal_rabbit", Shown());

		// Paying fills the pen and makes the rabbit an allowed, bought premium kind.
		Billing.MarkPaid("animal_rabbit");
		Selection.OnBuy(false);
		Assert.True(Pen.animal != null && factory.IsTypeAllowed(Rabbit) && factory.HasPurchasedPremiumType(Rabbit) && factory.IsPremiumType(Rabbit));
		Assert.Contains(Rabbit, factory.GetAllowedAnimalTypes());

		// A fresh load with isFullVersion set before the first frames allows the rabbit without
		// making it premium or bought.
		Example.Load(Example.TempDir());
		Example.objects["Store"].GetComponent<IngameStore>().isFullVersion = true;
		Host.Run(2);
		factory = Example.factory;
		Assert.True(factory.IsTypeAllowed(Rabbit) && factory.GetAllowedAnimalTypes().Contains(Rabbit));
		Assert.False(factory.IsPremiumType(Rabbit) || factory.HasPurchasedPremiumType(Rabbit));
		Assert.Equal(0, Host.exceptions);
	}
}
