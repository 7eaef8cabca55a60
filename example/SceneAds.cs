public static partial class Example {
	/// <summary>
	/// The ads: the IronSourceWrapper with the app keys of the three stores, and the rewarded videos
	/// that the video buttons show.
	/// </summary>
	static partial void BuildAds() {
		IronSourceWrapper ads = New<IronSourceWrapper>("IronSource");
		ads.keyGoogle = "google-app-key";
		ads.keyAmazon = "amazon-app-key";
		ads.keyIOS = "ios-app-key";
		New<RewardedVideos>("RewardedVideos");
	}
}
