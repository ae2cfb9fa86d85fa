using System;
using SYMETRO.Ads;
using UnityEngine;

/// <summary>
/// Plays a rewarded ad. When the platform reports it watched, onReward runs; onDone runs either way.
/// </summary>
public class TVWatcher : MonoBehaviour
{
    public void StartWatchTV(Action onReward, Action onDone)
    {
        AdController.Instance.ShowRewardedAd(watched =>
        {
            if (watched) onReward();
            onDone();
        });
    }
}
