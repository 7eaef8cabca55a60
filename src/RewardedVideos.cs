using System;

/// <summary>
/// The two rewarded videos: the helper cleans every pen, the doctor heals the animals. The reward
/// reaches the game through the callback handed to IronSourceWrapper.ShowVideo, so the placement
/// name only tells the ad service which video is shown.
/// </summary>
public static class RewardedVideos
{
    public const string helperPlacement = "HelperVideo";
    public const string doctorPlacement = "DoctorVideo";

    public static Action onHelperVideoShown = () => { };
    public static Action onDoctorVideoShown = () => { };

    public static void ShowHelperVideo()
    {
        IronSourceWrapper.ShowVideo(OnHelperVideoRewarded, helperPlacement);
    }

    public static void ShowDoctorVideo()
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
