using System;
using UnityEngine;

/// <summary>
/// The two rewarded videos: the helper cleans every pen, the doctor heals the animals. The reward
/// reaches the game through the callback handed to IronSourceWrapper.ShowVideo, so the placement
/// name only tells the ad service which video is shown. A component of the scene, so that the video
/// buttons can call it; the events that the game subscribes to are static.
/// </summary>
public class RewardedVideos : MonoBehaviour
{
    public const string helperPlacement = "HelperVideo";
    public const string doctorPlacement = "DoctorVideo";

    public static Action onHelperVideoShown = () => { };
    public static Action onDoctorVideoShown = () => { };

    public void ShowHelperVideo()
    {
        IronSourceWrapper.ShowVideo(OnHelperVideoRewarded, helperPlacement);
    }

    public void ShowDoctorVideo()
    {
        IronSourceWrapper.ShowVideo(OnDoctorVideoRewarded, doctorPlacement);
    }

    static void OnHelperVideoRewarded()
    {
        onHelperVideoShown();
    }

    static void OnDoctorVideoRewarded()
    {
        onDoctorVideoShown();
    }
}
