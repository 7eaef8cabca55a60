/// <summary>
/// Coins can be rebought; Bundles leave the list when their offer ends.
/// </summary>
public enum StoreCategories {
	Animals,
	Bundles,
	Coins
}
