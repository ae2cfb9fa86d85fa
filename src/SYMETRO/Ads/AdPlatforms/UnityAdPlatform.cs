using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace SYMETRO.Ads.AdPlatforms
{
    [CreateAssetMenu(fileName = "Unity Ads Settings", menuName = "AdPlatforms/UnityAds")]
    public class UnityAdPlatform : AbstractAdPlatform
    {
        [SerializeField] private string gameIdAndroid;
        [SerializeField] private string gameIdIOS;
        [SerializeField] private bool testAds;

        public override string PlatformId => "unity";
        public override bool IsInterestialLoaded => Advertisement.IsReady();
        public override bool BannersSupported => false;
        public override bool SupportsInterestials => true;
        public override bool IsRewardedAdLoaded => Advertisement.IsReady("rewardedVideo");

        public override bool SupportsRewardedAds => true;

        public override void Initalize()
        {
            string id = string.Empty;
#if UNITY_ANDROID
            id = gameIdAndroid;
#elif UNITY_IOS
            id = gameIdIOS;
#endif

            Advertisement.Initialize(id, testAds);
        }

        public override void PreloadInterestial()
        {
        }

        public override void ShowInterestial()
        {
            Advertisement.Show();
        }

        public override void ShowBanner()
        {
        }

        public override void DestroyBanner()
        {
        }

        public override void ShowRewardedAd(Action<bool> onComplete)
        {
            var options = new ShowOptions()
            {
                resultCallback = r => onComplete(r == ShowResult.Finished)
            }; 
           
            Advertisement.Show("rewardedVideo", options);
        }

        public override void PreloadRewardedVideo()
        {
            PreloadInterestial();
        }
    }
}
