// Stand-in for the Chartboost ad SDK (ChartboostSDK): cached ads show at once (written out), video events come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;

        public CBLocation(string name) { this.name = name; }

        public override string ToString() => name;
    }

    /// <summary>
    /// An ad is there to show once cached (after Create) and is used up when shown. A shown rewarded
    /// video raises, on the next frame, didCompleteRewardedVideo, then didDismissRewardedVideo, then
    /// didCloseRewardedVideo.
    /// </summary>
    public static class Chartboost
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;

        /// <summary>The reward that a completed video reports.</summary>
        public static int RewardAmount = 1;

        static bool created;
        static readonly HashSet<string> interstitials = new HashSet<string>(), videos = new HashSet<string>();
        static readonly List<Action> pending = new List<Action>();

        static Chartboost()
        {
            EngineHost.OnFrame += dt =>
            {
                var now = pending.ToArray();
                pending.Clear();
                foreach (var a in now) a();
            };
            EngineHost.OnReset += () =>
            {
                created = false;
                interstitials.Clear();
                videos.Clear();
                pending.Clear();
                didCompleteRewardedVideo = null;
                didClickRewardedVideo = null;
                didDismissRewardedVideo = null;
                didCloseRewardedVideo = null;
            };
        }

        public static void Create() => created = true;

        public static void cacheInterstitial(CBLocation location) { if (created) interstitials.Add(location.ToString()); }

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location.ToString());

        public static void showInterstitial(CBLocation location)
        {
            if (interstitials.Remove(location.ToString()))
                Debug.Log("Chartboost interstitial shown at " + location);
        }

        public static void cacheRewardedVideo(CBLocation location) { if (created) videos.Add(location.ToString()); }

        public static bool hasRewardedVideo(CBLocation location) => videos.Contains(location.ToString());

        public static void showRewardedVideo(CBLocation location)
        {
            if (!videos.Remove(location.ToString()))
                return;
            Debug.Log("Chartboost rewarded video shown at " + location);
            pending.Add(() =>
            {
                didCompleteRewardedVideo?.Invoke(location, RewardAmount);
                didDismissRewardedVideo?.Invoke(location);
                didCloseRewardedVideo?.Invoke(location);
            });
        }
    }
}
