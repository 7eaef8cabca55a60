using Facebook;

/// <summary>
/// Logs purchases to Facebook, initializing the SDK on first use.
/// </summary>
public static class FacebookWrapper
{
    public static void LogPurchase(string _sku, string _currency, float _price)
    {
        if (!FB.IsInitialized) FB.Init();

        FB.LogPurchase(_price, _currency, _sku);
    }
}
