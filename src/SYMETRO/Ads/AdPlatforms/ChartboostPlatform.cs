/*
 * Adapts the Chartboost SDK to the AbstractAdPlatform contract, using the default Chartboost
 * location for every cache, check and show call. Interstitials and rewarded videos go straight to
 * the SDK, while banners are reported unsupported and their methods do nothing. For rewarded
 * videos, ShowRewardedAd subscribes four one-shot handlers to the SDK's events and keeps them in
 * fields, so CleanupStaleListeners can unsubscribe them before the next show or when the first
 * event arrives.
 */
using System;
using ChartboostSDK;
using UnityEngine;

namespace SYMETRO.Ads.AdPlatforms
{
    [CreateAssetMenu(fileName = "Chartboost Settings", menuName = "AdPlatforms/Chartboost")]
    public class ChartboostPlatform : AbstractAdPlatform
    {
        /// <summary>
        /// Handlers from the latest ShowRewardedAd call; they stay set after being unsubscribed and
        /// are replaced on the next call.
        /// </summary>
        private Action<CBLocation> lastClickRewardCallback;
        private Action<CBLocation> lastCloseRewardCallback;
        private Action<CBLocation, int> lastCompleteRewardCallback;
        private Action<CBLocation> lastDismissRewardCallback;

        public override string PlatformId => "chartboost";
        /// <summary>
        /// The loaded checks ask the SDK each time instead of tracking cache state locally.
        /// </summary>
        public override bool IsInterestialLoaded => Chartboost.hasInterstitial(location);
        public override bool BannersSupported => false;
        public override bool SupportsInterestials => true;
        public override bool IsRewardedAdLoaded => Chartboost.hasRewardedVideo(location);
        private CBLocation location => CBLocation.Default;

        public override bool SupportsRewardedAds => true;

        public override void Initalize()
        {
            Chartboost.Create();
        }


        public override void PreloadInterestial()
        {
            Chartboost.cacheInterstitial(location);
        }

        public override void ShowInterestial()
        {
            Chartboost.showInterstitial(location);
        }

        public override void ShowBanner()
        {
        }

        public override void DestroyBanner()
        {
        }

        /// <summary>
        /// Complete and click pass true to onShowedAd, while dismiss and close pass false, so the
        /// caller gets at most one result per ad. Handlers left over from an earlier ad that raised
        /// no event are removed first, so they cannot answer for this one.
        /// </summary>
        public override void ShowRewardedAd(Action<bool> onShowedAd)
        {
            CleanupStaleListeners();

            // Each handler removes all four first, so only the first event of an ad reports.
            Action <CBLocation, int> completedCallback = (CBLocation l, int r) =>
            {
                CleanupStaleListeners();
                onShowedAd(true);
            };
            Chartboost.didCompleteRewardedVideo += completedCallback;
            lastCompleteRewardCallback = completedCallback;

            // A click also reports success.
            Action<CBLocation> clickCallback = l =>
            {
                CleanupStaleListeners();
                onShowedAd(true);
            };

            Chartboost.didClickRewardedVideo += clickCallback;
            lastClickRewardCallback = clickCallback;

            Action<CBLocation> dismissCallback = l =>
            {
                CleanupStaleListeners();
                onShowedAd(false);
            };
            Chartboost.didDismissRewardedVideo += dismissCallback;
            lastDismissRewardCallback = dismissCallback;

            Action<CBLocation> closedCallback = l =>
            {
                CleanupStaleListeners();
                onShowedAd(false);
            };

            Chartboost.didCloseRewardedVideo += closedCallback;
            lastCloseRewardCallback = closedCallback;

            Chartboost.showRewardedVideo(location);
        }

        /// <summary>
        /// Only the complete handler is checked because ShowRewardedAd always sets all four
        /// together.
        /// </summary>
        private void CleanupStaleListeners()
        {
            if (lastCompleteRewardCallback != null)
            {
                Chartboost.didCompleteRewardedVideo -= lastCompleteRewardCallback;
                Chartboost.didClickRewardedVideo -= lastClickRewardCallback;
                Chartboost.didDismissRewardedVideo -= lastDismissRewardCallback;
                Chartboost.didCloseRewardedVideo -= lastCloseRewardCallback;
            }
        }

        /// <summary>
        /// Caches a rewarded video for the default location, which IsRewardedAdLoaded then reports
        /// on.
        /// </summary>
        public override void PreloadRewardedVideo()
        {
            Chartboost.cacheRewardedVideo(location);
        }
    }
}
