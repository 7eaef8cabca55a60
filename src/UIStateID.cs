/// <summary>
/// The UI states UISystem switches between; none is its starting state.
/// </summary>
public enum UIStateID {
	none,
	ingame,
	camStartToBox,
	camStartToZooBG,
	box,
	clipboard,
	shelf,
	play,
	stroke,
	adoption,
	decoShop
}
