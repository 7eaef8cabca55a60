/// <summary>
/// Two special purchase kinds: adsFree and fullVersionUpgrade.
/// </summary>
public enum SpecialIapType {
	adsFree,
	fullVersionUpgrade
}
