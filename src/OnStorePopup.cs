/// <summary>
/// Callback for a store popup, told whether it was confirmed.
/// </summary>
public delegate void OnStorePopup(bool _confirmed);
