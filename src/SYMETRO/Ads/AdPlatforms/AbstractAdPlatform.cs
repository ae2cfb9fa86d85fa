using System;
using UnityEngine;

namespace SYMETRO.Ads.AdPlatforms
{
    /// <summary>
    /// One ad network as an asset. Priority is its weight when AdController picks a platform, and
    /// can be changed at runtime by the platform order pulled from the endpoint.
    /// </summary>
    public abstract class AbstractAdPlatform : ScriptableObject
    {
        [SerializeField] private int priority = 1;

        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        public abstract string PlatformId { get; }
        public abstract bool IsInterestialLoaded { get; }
        public abstract bool BannersSupported { get; }
        public abstract bool SupportsInterestials { get; }
        public abstract bool IsRewardedAdLoaded { get; }
        public abstract bool SupportsRewardedAds { get; }

        public abstract void Initalize();

        public abstract void PreloadInterestial();

        public abstract void ShowInterestial();

        public abstract void ShowBanner();

        public abstract void DestroyBanner();

        /// <summary>
        /// onShowedAd gets true when the ad was watched; a platform may report more than once.
        /// </summary>
        public abstract void ShowRewardedAd(Action<bool> onShowedAd);

        public abstract void PreloadRewardedVideo();
    }
}
