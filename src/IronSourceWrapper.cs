using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IronSourceWrapper : MonoBehaviour {
    public string keyGoogle;
    public string keyAmazon;
    public string keyIOS;
    public static Action onVideoRewardCallback;
    static bool adsActive = false;

    void Awake()
    {
        adsActive = true;
        this.gameObject.AddComponent<IronSourceEvents>();
        string appKey = keyAmazon;
#if UNITY_ANDROID
            appKey = keyGoogle;
#elif UNITY_IPHONE
            appKey = keyIOS;
#endif

        IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.OFFERWALL);
        IronSource.Agent.validateIntegration();
    }
    #region Video Ad Events

    void Start()
    {
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        LoadIntertitial();
    }

    #endregion
    void Update() {
    }

    public void OnApplicationPause(bool isPaused)
    {
        if (adsActive)
        {
            IronSource.Agent.onApplicationPause(isPaused);
        }
    }
    #region Interstitial Ad Methods
    public static void LoadIntertitial() {
        if (SpecialIapHandler.adsDisabled) return;
            // If the ad isn't already loaded, request one now
            if (!IronSource.Agent.isInterstitialReady())
            {
                IronSource.Agent.loadInterstitial();
            }
    }
    public static void ShowIntertitial()
    {
        if (SpecialIapHandler.adsDisabled) return;
        // If the interstitial is loaded show it immediately 
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial("DefaultInterstitial");
            
        }
        //if the interstitial isn't ready, load the next interstitial.
        else
        {
            IronSource.Agent.loadInterstitial();
        }
    }
    #endregion

    #region Interstitial Ad Event Handlers

    public void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        IronSource.Agent.loadInterstitial();
    }
    public void InterstitialAdShowSucceededEvent()
    {
    }
    public void InterstitialAdShowFailedEvent(IronSourceError error)
    {
    }
    void InterstitialAdClickedEvent()
    {
    }
    void InterstitialAdReadyEvent()
    {
    }
    void InterstitialAdOpenedEvent()
    {
    }
    void InterstitialAdClosedEvent()
    {
    }

    #endregion
    #region Video
    public static void ShowVideo(Action _callback, string placement) {
        // If the video is available, show it immediately.
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo(placement);
        }
        onVideoRewardCallback = _callback;
    }

    void RewardedVideoAdOpenedEvent() {

    }
    void RewardedVideoAdClosedEvent() {

    }
    public void RewardedVideoAvailabilityChangedEvent(bool available)
    {

    }
    void RewardedVideoAdStartedEvent() {

    }
    void RewardedVideoAdEndedEvent() {

    }
    public void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        if (onVideoRewardCallback != null) {
            onVideoRewardCallback();
        }
    }
    void RewardedVideoAdShowFailedEvent(IronSourceError error) {

    }
    #endregion

    [System.Diagnostics.Conditional("DEBUG_IRONSOURCE")]
    static void DebugLog(string _msg, bool _error) {
        if (_error){
            Debug.LogError("IronSourceWrapper: " + _msg);
        }
        else{
            Debug.Log("IronSourceWrapper: " + _msg);
        }
    }

    public static bool IsVideoAvailable() {
        return IronSource.Agent.isRewardedVideoAvailable();
    }
}
