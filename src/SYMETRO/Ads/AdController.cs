using System;
using System.Linq;
using UnityEngine;
using SYMETRO.Ads.AdPlatforms;
using Random = UnityEngine.Random;

namespace SYMETRO.Ads
{
    /// <summary>
    /// Shows ads through its platform assets, which the kept instance initialises once. Each ad
    /// comes from one ready platform drawn by Priority: priorities 3 and 1 give 75 to 25, and a
    /// platform with priority 0 is never used.
    /// </summary>
    public class AdController : GameObjectSingleton<AdController>
    {
        [SerializeField] private AbstractAdPlatform[] platforms = new AbstractAdPlatform[0];

        private AbstractAdPlatform[] weightedPlatforms = new AbstractAdPlatform[0];

        public AbstractAdPlatform[] AvailablePlatforms => platforms;

        public bool IsInterestialLoaded => weightedPlatforms.Any(interestialReady);

        public bool IsRewardedAdLoaded => weightedPlatforms.Any(rewardedAdReady);

        private void Awake()
        {
            // A copy in a reloaded scene is removed by the singleton, so it initialises nothing.
            if (Instance != this) return;

            foreach (var platform in platforms)
            {
                platform.Initalize();
                if (platform.SupportsRewardedAds) platform.PreloadRewardedVideo();
            }

            UpdateWeightedPlatforms();
        }

        /// <summary>
        /// Rebuilds the draw pool, each platform repeated Priority times; call it after changing
        /// priorities.
        /// </summary>
        public void UpdateWeightedPlatforms()
        {
            weightedPlatforms = platforms.SelectMany(p => Enumerable.Repeat(p, p.Priority)).ToArray();
        }

        public void PreloadInterestial()
        {
            foreach (var platform in platforms.Where(p => p.SupportsInterestials))
            {
                platform.PreloadInterestial();
            }
        }

        /// <summary>
        /// Does nothing when no platform has an interstitial ready.
        /// </summary>
        public void ShowInterestial()
        {
            var platform = pickPlatform(interestialReady);
            if (platform != null) platform.ShowInterestial();
        }

        /// <summary>
        /// Reports false at once when no platform has a rewarded ad ready; the used platform loads
        /// its next one when it reports.
        /// </summary>
        public void ShowRewardedAd(Action<bool> onShowedAd)
        {
            var platform = pickPlatform(rewardedAdReady);
            if (platform == null)
            {
                onShowedAd(false);
                return;
            }

            platform.ShowRewardedAd(watched =>
            {
                platform.PreloadRewardedVideo();
                onShowedAd(watched);
            });
        }

        private static bool interestialReady(AbstractAdPlatform p)
        {
            return p.SupportsInterestials && p.IsInterestialLoaded;
        }

        private static bool rewardedAdReady(AbstractAdPlatform p)
        {
            return p.SupportsRewardedAds && p.IsRewardedAdLoaded;
        }

        private AbstractAdPlatform pickPlatform(Func<AbstractAdPlatform, bool> ready)
        {
            var candidates = weightedPlatforms.Where(ready).ToArray();
            return candidates.Length == 0 ? null : candidates[Random.Range(0, candidates.Length)];
        }
    }
}
