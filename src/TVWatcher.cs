using System;
using SYMETRO.Ads;
using UnityEngine;

/// <summary>
/// Plays a rewarded ad. Only the platform's first report counts: when it says watched, onReward
/// runs once; onDone runs once either way.
/// </summary>
public class TVWatcher : MonoBehaviour
{
    public void StartWatchTV(Action onReward, Action onDone)
    {
        var reported = false;
        AdController.Instance.ShowRewardedAd(watched =>
        {
            // Platforms such as Chartboost report again on close, which must not grant twice.
            if (reported) return;
            reported = true;

            if (watched) onReward();
            onDone();
        });
    }
}
