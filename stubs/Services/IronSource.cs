// Stand-in for the IronSource ads SDK: the agent that loads and shows interstitials and rewarded videos.
using System;
using System.Collections.Generic;

/// <summary>
/// Interstitials are ready once loaded; a rewarded video is always available. The SDK answers through
/// IronSourceEvents, which raises the queued events on its next Update.
/// </summary>
public class IronSource
{
    static IronSource s_Agent = new IronSource();

    public static IronSource Agent { get { return s_Agent; } }

    public readonly List<string> interstitialsShown = new List<string>();
    public readonly List<string> rewardedVideosShown = new List<string>();

    readonly Queue<Action> m_Pending = new Queue<Action>();
    bool m_InterstitialReady;

    public void init(string _appKey, params string[] _adUnits)
    {
        m_Pending.Enqueue(() => IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true));
    }

    public void validateIntegration()
    {
    }

    public void onApplicationPause(bool _isPaused)
    {
    }

    public bool isInterstitialReady()
    {
        return m_InterstitialReady;
    }

    public void loadInterstitial()
    {
        m_InterstitialReady = true;
    }

    public void showInterstitial(string _placement)
    {
        if (!m_InterstitialReady) return;

        m_InterstitialReady = false;
        interstitialsShown.Add(_placement);
    }

    public bool isRewardedVideoAvailable()
    {
        return true;
    }

    public void showRewardedVideo(string _placement)
    {
        rewardedVideosShown.Add(_placement);
        m_Pending.Enqueue(IronSourceEvents.RaiseRewardedVideoAdOpened);
        m_Pending.Enqueue(IronSourceEvents.RaiseRewardedVideoAdStarted);
        m_Pending.Enqueue(IronSourceEvents.RaiseRewardedVideoAdEnded);
        m_Pending.Enqueue(() => IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement()));
        m_Pending.Enqueue(IronSourceEvents.RaiseRewardedVideoAdClosed);
    }

    /// <summary>Raises the events queued so far, in order.</summary>
    internal void DispatchPending()
    {
        while (m_Pending.Count > 0) m_Pending.Dequeue()();
    }
}
