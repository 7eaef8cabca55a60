/*
 * Plays the game on the host stubs to check ads: interstitials shown through IronSourceWrapper and
 * stopped by ad-free or full-upgrade purchases, and the rewarded helper and doctor videos with
 * their effects on the pens. xUnit builds a new instance per test, so each test starts on its own
 * temporary save folder in m_Save. Each test ends by asserting that Host recorded no exceptions.
 * BuyWithMoney buys through the in-game store UI rather than setting state directly.
 */
using System.Collections.Generic;
using System.Linq;
using Store;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AdsTests {
	private readonly string m_Save = Example.TempDir();

	/// <summary>The component that the video buttons call.</summary>
	private static RewardedVideos Videos { get { return Example.objects["RewardedVideos"].GetComponent<RewardedVideos>(); } }

	/// <summary>
	/// Opens the store on the product, clicks its entry from the listEntries field read by name,
	/// marks the id paid in Billing and only then calls OnBuy on the selection; First throws when
	/// no entry has that id.
	/// </summary>
	private static void BuyWithMoney(string id) {
		IngameStoreUI ui = Example.objects["Store"].GetComponent<IngameStoreUI>();
		IngameStoreUI.Show(id);
		Example.Get<List<IngameStoreEntry>>(ui, "listEntries").First(e => e.id == id).OnClick();
		Billing.MarkPaid(id);
		ui.selection.OnBuy(false);
	}

	[Fact]
	public void InterstitialsLoadAndShowUntilAdsAreBoughtOff() {
		Player.Play(m_Save);
		IronSource agent = IronSource.Agent;
		IronSourceWrapper.ShowIntertitial();
		Assert.Equal(new[] { "DefaultInterstitial" }, agent.interstitialsShown);
		// None is ready after a show: this call loads the next one, which the next call shows.
		IronSourceWrapper.ShowIntertitial();
		Assert.Single(agent.interstitialsShown);
		IronSourceWrapper.ShowIntertitial();
		Assert.Equal(2, agent.interstitialsShown.Count);

		// After the ad-free purchase a further call shows nothing, so the count stays at 2.
		BuyWithMoney(SpecialIapType.adsFree.ToString());
		IronSourceWrapper.ShowIntertitial();
		Assert.Equal(2, agent.interstitialsShown.Count);

		// A second save checks that buying iapFullUpgrade2 also leaves interstitials unshown,
		// still after Host.Quit and a new start on that save.
		string save = Example.TempDir();
		Player.Play(save);
		BuyWithMoney("iapFullUpgrade2");
		Host.Quit();
		Player.Play(save);
		IronSourceWrapper.ShowIntertitial();
		Assert.Empty(IronSource.Agent.interstitialsShown);
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void TheHelperVideoCleansEveryPen() {
		Player.Play(m_Save);
		AnimalBox dog = Example.pens[AnimalType.Dog], cat = Example.pens[AnimalType.Cat];
		AnimalTarget dirt = dog.GetTargetByType(AnimalTargetType.Clean);
		dirt.fill = 0;
		cat.GetTargetByType(AnimalTargetType.Clean).fill = 1;
		int attitude = dog.animal.props.properties.attitude;
		AudioSource audio = Example.game.GetComponent<AudioSource>();

		Videos.ShowHelperVideo();
		Assert.Equal(new[] { RewardedVideos.helperPlacement }, IronSource.Agent.rewardedVideosShown);
		// Right after the show the dog's target is still empty; the reward lands with the next
		// Host.Step, which fills the clean target of every box.
		Assert.Equal(0, dirt.fill);
		Host.Step();
		Assert.True(Example.factory.boxes.All(b => b.GetTargetByType(AnimalTargetType.Clean).fill == 1));
		Assert.True(dog.animal.props.GotCleanedToday);
		Assert.Equal(attitude + 1, dog.animal.props.properties.attitude);
		// The cat, whose clean target was already full, is not marked as cleaned today.
		Assert.False(cat.animal.props.GotCleanedToday);
		Assert.True(audio.isPlaying);

		// After Host.Run(90), with Options.playSounds off, a second helper video still fills the
		// target but leaves the audio silent.
		Host.Run(90);
		Options.playSounds = false;
		dirt.fill = 0;
		Videos.ShowHelperVideo();
		Host.Step();
		Assert.Equal(1, dirt.fill);
		Assert.False(audio.isPlaying);
		Assert.Equal(0, Host.exceptions);
	}

	[Fact]
	public void TheDoctorVideoHealsTheAnimalsWithoutHealth() {
		Player.Play(m_Save);
		AnimalProperties dog = Example.pens[AnimalType.Dog].animal.props, cat = Example.pens[AnimalType.Cat].animal.props;
		dog.properties.health = 0;
		cat.properties.health = 3;
		dog.checkedToday = cat.checkedToday = false;

		Videos.ShowDoctorVideo();
		Assert.Equal(new[] { RewardedVideos.doctorPlacement }, IronSource.Agent.rewardedVideosShown);
		Host.Step();
		// Health 0 is raised to Properties.healthChecked and marked checked, while the cat at
		// health 3 is left alone.
		Assert.Equal(Properties.healthChecked, dog.properties.health);
		Assert.True(dog.checkedToday);
		Assert.Equal(3, cat.properties.health);
		Assert.False(cat.checkedToday);

		// Tapping the cat's pen makes its animal the current one; a negative health of -2 is
		// healed too, and the weight stays as it was.
		Example.Tap(Example.pens[AnimalType.Cat].gameObject);
		Assert.Same(cat, Game.GetCurrentAnimal().props);
		cat.properties.health = -2;
		int weight = cat.properties.weight;
		Videos.ShowDoctorVideo();
		Host.Step();
		Assert.Equal(Properties.healthChecked, cat.properties.health);
		Assert.Equal(weight, cat.properties.weight);
		Assert.Equal(0, Host.exceptions);
	}
}
