/*
 * Throttles interstitial ads by counting games in the save file: each ShowInterestial call counts
 * one more played game and one more game since the last ad, and shows an ad through AdController
 * only once enough games have passed.
 */
using UnityEngine;
using SYMETRO.SaveX;

namespace SYMETRO.Ads
{
    public class ManagedInterstitialAdController : MonoBehaviour
    {
        [SerializeField] private int defaultGamesBetweenInterAds = 10;
        [SerializeField] private int minGamesBetweenInterAds = 2;
        [SerializeField] private int startUpsUntilMinGamesBetweenInterAds = 20;

        private void Start()
        {
            PreloadInterestial();
        }

        private static int NumPlayedGames => SaveFactory.SaveFile.GetInt("played_games");
        private static int NumGamesSinceLastFullscreenAd => SaveFactory.SaveFile.GetInt("games_since_last_int_ad");

        private bool ShouldShowInterestialAd
        {
            get
            {
                // The required gap shrinks linearly with games played and never drops below the
                // minimum. With the defaults 10, 2 and 20: at 0 games it is 12, at 10 games max(2,
                // 6) = 6, and from 20 games on it is 2.
                var percent = 1f - (float) NumPlayedGames / startUpsUntilMinGamesBetweenInterAds;
                var minAdsToPlay = Mathf.Max(minGamesBetweenInterAds,
                    (minGamesBetweenInterAds + defaultGamesBetweenInterAds) * percent);

                return NumGamesSinceLastFullscreenAd >= minAdsToPlay;
            }
        }

        public void ShowInterestial()
        {
            if (ShouldShowInterestialAd)
            {
                if (AdController.Instance.IsInterestialLoaded)
                {
                    AdController.Instance.ShowInterestial();
                    SaveFactory.SaveFile.SetInt("games_since_last_int_ad", 0);
                }
            }

            // This runs after the reset too, so the counter reads 1 after an ad is shown.
            SaveFactory.SaveFile.SetInt("games_since_last_int_ad", NumGamesSinceLastFullscreenAd + 1);
            SaveFactory.SaveFile.SetInt("played_games", NumPlayedGames + 1);
        }

        public void PreloadInterestial()
        {
            AdController.Instance.PreloadInterestial();
        }
    }
}
