using SYMETRO.Ads;
using UnityEngine;

/// <summary>
/// The TV button: shown while a rewarded ad is ready, and reports its caller id with the reward.
/// </summary>
public class TvWatcherButton : AbstractTvWatcherButton
{
    [SerializeField]
    private string id = "tv_button";

    protected override string callerId()
    {
        return id;
    }

    /// <summary>
    /// The button is already hidden by the base; it shows again once the next ad is ready.
    /// </summary>
    protected override void watchingComplete()
    {
    }

    protected override bool shouldHide()
    {
        return !AdController.Instance.IsRewardedAdLoaded;
    }
}
