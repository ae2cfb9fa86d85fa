/*
 * Sets up Google Play Games as the active social platform on first access and exposes it along
 * with two id mappers, one for achievements and one for leaderboards.
 */
using UnityEngine.SocialPlatforms;

namespace SYMETRO.Social
{
    public static class SocialPlatformFactory
    {
        private static ISocialPlatform _instance;

        public static ISocialPlatform Instance
        {
            get
            {
                if (_instance == null)
                    setupInstance();

                return _instance;
            }
        }

        /// <summary>
        /// Both mappers stay null until Instance is first read, because only setupInstance assigns
        /// them.
        /// </summary>
        public static IPlatformIdMapping AchievementMapperInstance { get; private set; }

        public static IPlatformIdMapping LeaderboardMapperInstance { get; private set; }

        private static void setupInstance()
        {
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.Activate();
            
            AchievementMapperInstance = LoadMapping("googleplaygames");
            LeaderboardMapperInstance = LoadMapping("googleplaygamesleaderboard");

            // After this, Instance and UnityEngine.Social refer to the same platform.
            UnityEngine.Social.Active = GooglePlayGames.PlayGamesPlatform.Instance;
            _instance = UnityEngine.Social.Active;
        }

        private static IPlatformIdMapping LoadMapping(string name)
        {
            return new PlatformIdMapping(name);
        }
    }
}
