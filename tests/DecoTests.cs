/*
 * Checks the decoration shop opened from the in-game button. The tests cover the entries' order
 * and their states by coins, the buy flow with its preview camera and yes/no popup, and how bought
 * and seen decorations are saved, reloaded and read from an older bit field in the save. Buy taps
 * an item's shop entry and then answers the popup it opens, so each purchase goes through both
 * steps. Prices are checked through the coin states and the popup text.
 */
using System.Linq;
using Analytics;
using GameServices;
using UnityEngine;
using Xunit;

public class DecoTests {
	private readonly string m_Save = Example.TempDir();

	private static DecoItemInfo Item(string id) {
		return DecoShop.GetItem(id);
	}

	private static void Open() {
		Example.ui.OnButton("decoShop");
	}

	private static void Buy(string id, PopupRetval answer) {
		Example.decoShop.OnItem(Item(id).shopEntry);
		Example.ui.OnPopupButton(answer);
	}

	private static string[] Entries() {
		// Names in the order of the entries' transforms under the list parent.
		return Example.decoShop.entryParent.Cast<Transform>().Select(t => t.name).ToArray();
	}

	[Fact]
	public void TheShopListsTheSellableDecorationsByStateAndTheTutorialsOneOnly() {
		Example.Start(m_Save);
		SaveData.AddCoins(100);
		Open();
		Assert.Equal("100", Example.decoShop.txtCoins.text);
		// While the tutorial runs the tree comes first; after it ends and the tree is bought, the
		// order becomes bench, radio, tree.
		Assert.Equal(new[] { "deco_tree", "deco_radio", "deco_bench" }, Entries());
		Assert.Equal(DecoState.standard, Item("deco_tree").state);
		// At 100 coins the bench is marked low coins and shows the new flag and its second
		// conditional element, not its first.
		Assert.Equal(DecoState.lowCoins, Item("deco_bench").state);
		DecoShopEntry bench = Item("deco_bench").shopEntry;
		Assert.True(bench.indicatorNew.activeSelf && bench.conditionalElements[1].obj.activeSelf && !bench.conditionalElements[0].obj.activeSelf);
		Assert.Equal("Bench", bench.txtName.text);
		Assert.True(Item("deco_radio").shopEntry.indicatorMusic.activeSelf);
		Buy("deco_tree", PopupRetval.yes);
		Example.decoShop.OnClose();
		Player.FinishTutorial();

		Open();
		Assert.Equal(new[] { "deco_bench", "deco_radio", "deco_tree" }, Entries());
		Assert.Equal(DecoState.standard, Item("deco_bench").state);
		Assert.Equal(DecoState.lowCoins, Item("deco_radio").state);
		Assert.Equal(DecoState.purchased, Item("deco_tree").shopEntry.state);
		// Adding coins updates the coin text and the states at once: 100 minus the tree's 10 plus
		// 30 gives 120, which is the radio's price.
		SaveData.AddCoins(30);
		Assert.Equal("120", Example.decoShop.txtCoins.text);
		Assert.Equal(DecoState.standard, Item("deco_radio").state);
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void BuyingPreviewsTheDecorationAndYesTakesTheCoins() {
		int newItems = -1;
		Example.Start(m_Save);
		DecoShop.onNewItems += n => newItems = n;
		Player.FinishTutorial();
		SaveData.AddCoins(150);
		Open();
		DecoItemInfo radio = Item("deco_radio");
		GameObject deco = radio.obj.gameObject;
		AudioSource music = deco.GetComponent<AudioSource>();
		// Choosing an entry shows the decoration with playing particles, moves the preview camera
		// to its decoCam child, opens the buy popup and starts the music.
		Example.decoShop.OnItem(radio.shopEntry);
		ParticleSystem particles = deco.GetComponentInChildren<ParticleSystem>(true);
		Assert.True(deco.activeSelf && particles.gameObject.activeSelf && particles.isPlaying);
		Assert.True(Game.previewCamera.gameObject.activeSelf);
		Assert.Equal(deco.transform.Find("decoCam").position, Game.previewCamera.transform.position);
		UISystem.Popup popup = Example.ui.popups.First(p => p.type == PopupType.buyDeco);
		Assert.True(popup.root.activeSelf);
		Assert.Equal("Buy this decoration for 120 coins?", popup.text.text);
		Assert.True(music.isPlaying && !music.mute);
		// No hides the decoration and the preview camera again and keeps all 150 coins.
		Example.ui.OnPopupButton(PopupRetval.no);
		Assert.False(deco.activeSelf || Game.previewCamera.gameObject.activeSelf);
		Assert.Equal(150, SaveData.coins);

		// Yes takes 120 coins, leaving 30, keeps the decoration shown, plays the buy sound and
		// reports an achievement and a coin purchase event.
		Buy("deco_radio", PopupRetval.yes);
		Assert.Equal(30, SaveData.coins);
		Assert.Equal("30", Example.decoShop.txtCoins.text);
		Assert.True(deco.activeSelf);
		Assert.False(Game.previewCamera.gameObject.activeSelf);
		Assert.Contains(SoundPlayer.Instance.GetComponentsInChildren<AudioSource>(), s => s.clip.name == "decoBuy" && s.isPlaying);
		Assert.Contains(GameService.reportedProgress, p => p.achievementId == "decoBought");
		Assert.Contains(AnalyticsService.loggedEvents, e => e.name == "purchase" && (string)e.parameters["id"] == "deco_radio" && (bool)e.parameters["withCoins"]);

		Example.decoShop.OnClose();
		Assert.False(Example.decoShop.active);
		Assert.Equal(UIStateID.ingame, UISystem.currentState.id);
		// After the shop closes, three items still count as new; within 60 frames the count falls
		// to zero and onNewItems reports it.
		Assert.Equal(3, DecoShop.GetNumNewItems());
		Assert.True(Example.RunUntil(() => newItems == 0, 60));
		Assert.Equal(0, DecoShop.GetNumNewItems());
		Assert.True(deco.activeSelf && particles.isPlaying);
		Host.Run(2, 180f);
		Assert.False(particles.isPlaying);
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void BoughtAndSeenDecorationsSurviveARestartAndOldSavesLoad() {
		Example.Start(m_Save);
		Assert.Equal(3, DecoShop.GetNumNewItems());
		Player.FinishTutorial();
		SaveData.AddCoins(50);
		Open();
		Buy("deco_bench", PopupRetval.yes);
		Example.decoShop.OnClose();
		Assert.True(Example.RunUntil(() => DecoShop.GetNumNewItems() == 0, 60));
		Host.Quit();

		// A restart on the same folder keeps the bench bought and shown, the tree unbought, and no
		// item new.
		Example.Start(m_Save);
		Assert.Equal(DecoState.purchased, Item("deco_bench").state);
		Assert.True(Item("deco_bench").obj.gameObject.activeSelf);
		Assert.False(Item("deco_tree").obj.gameObject.activeSelf);
		Assert.Equal(0, DecoShop.GetNumNewItems());

		Host.Quit();
		string file = System.IO.Path.Combine(m_Save, "savegame.json");
		System.Text.Json.Nodes.JsonNode json = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(file));
		// Writes the older bit field into the save; by the asserts below, the next start marks
		// tree and radio purchased and shown, and the bench goes back to standard.
		json["oldDecoData"] = (1 << 0) | (1 << 2);
		System.IO.File.WriteAllText(file, json.ToJsonString());
		Example.Start(m_Save);
		Assert.Equal(DecoState.purchased, Item("deco_tree").state);
		Assert.Equal(DecoState.purchased, Item("deco_radio").shopEntry.state);
		Assert.True(Item("deco_radio").obj.gameObject.activeSelf);
		Assert.Equal(DecoState.standard, Item("deco_bench").state);
		Assert.False(Item("deco_bench").obj.gameObject.activeSelf);

		// Save data holding only a tree entry, both flags false: the tree is new again, one item
		// counts as new, and the radio, absent from the list, is hidden.
		DecoItemSavedata tree = new DecoItemSavedata();
		tree.SetData("deco_tree", false, false);
		DecoShop.SetSaveData(new[] { tree }, 0);
		Assert.True(Item("deco_tree").isNew && Item("deco_tree").shopEntry.indicatorNew.activeSelf);
		Assert.Equal(1, DecoShop.GetNumNewItems());
		Assert.False(Item("deco_radio").obj.gameObject.activeSelf);
		Assert.Equal(0, Host.exceptions);
	}
}
