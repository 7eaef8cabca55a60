// Stand-in for the IronSource ads SDK: the component that carries the SDK's events to the game.
using System;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    /// <summary>
    /// Never raised by this stub, unlike the SDK, which raises it when a rewarded video fails to
    /// show.
    /// </summary>
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    void Update()
    {
        IronSource.Agent.DispatchPending();
    }

    internal static void RaiseRewardedVideoAdOpened() { if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent(); }
    internal static void RaiseRewardedVideoAdClosed() { if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent(); }
    internal static void RaiseRewardedVideoAvailabilityChanged(bool _available) { if (onRewardedVideoAvailabilityChangedEvent != null) onRewardedVideoAvailabilityChangedEvent(_available); }
    internal static void RaiseRewardedVideoAdStarted() { if (onRewardedVideoAdStartedEvent != null) onRewardedVideoAdStartedEvent(); }
    internal static void RaiseRewardedVideoAdEnded() { if (onRewardedVideoAdEndedEvent != null) onRewardedVideoAdEndedEvent(); }
    internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement _placement) { if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(_placement); }
}
