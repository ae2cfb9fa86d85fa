// Stand-in for Unity's GameCenterPlatform (engine not available here): a local platform.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : Local
    {
        public static bool defaultAchievementCompletionBanner;

        public static void ShowDefaultAchievementCompletionBanner(bool value) => defaultAchievementCompletionBanner = value;
    }
}
