/*
 * Wraps the active social platform in a lazily created singleton that tries to sign in as soon as
 * it is built. Score reports and achievement unlocks are skipped unless the local user is
 * authenticated, and their ids pass through the factory's mappers first. Showing UI calls Login
 * first but does not wait for its asynchronous result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Assertions;

namespace SYMETRO.Social
{
    public class SocialAccess
    {
        private static SocialAccess _instance;

        private SocialAccess()
        {
            Login();
        }

        public static SocialAccess Instance
        {
            get
            {
                // The first access runs the private constructor, which starts a login attempt.
                _instance = _instance ?? new SocialAccess();
                return _instance;
            }
        }

        public static bool SignedIn
        {
            get
            {
                // Reading the factory's Instance also sets up the platform on first use.
                if (SocialPlatformFactory.Instance.localUser == null)
                    //Auth is delayed and so having no value for local users means we are not signedin
                    return false;
                return SocialPlatformFactory.Instance.localUser.authenticated;
            }
        }

        public static bool isAuthed
        {
            get
            {
                if (SocialPlatformFactory.Instance.localUser == null)
                    //Auth is delayed and so having no value for local users means we are not signedin
                    return false;
                return SocialPlatformFactory.Instance.localUser.authenticated;
            }
        }

        public void Login()
        {
            // Logs the state seen by UnityEngine.Social, which the factory points at the same
            // platform once it is set up.
            if (UnityEngine.Social.localUser != null) Debug.Log("isAUthed: " + UnityEngine.Social.localUser.authenticated);
            if (isAuthed)
                return;

            Debug.Log("Start auth...");
            // The authenticate callback only logs its result; nothing else is signalled when
            // sign-in completes.
            if (SocialPlatformFactory.Instance.localUser != null)
                SocialPlatformFactory.Instance.localUser.Authenticate(r => { Debug.Log("AUth res: " + r); });
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // When not authenticated, the callback is never called.
            if (isAuthed)
                SocialPlatformFactory.Instance.ReportScore(score, MapLeaderboard(board), callback);
        }

        public void ShowLeaderboards()
        {
            Login();
            SocialPlatformFactory.Instance.ShowLeaderboardUI();
        }

        public void ShowLeaderboard(string board)
        {
            Login();
            // Goes to the Play Games platform directly rather than through the factory, with the
            // mapped board id.
            PlayGamesPlatform.Instance.ShowLeaderboardUI(MapLeaderboard(board));
        }

        public void ShowAchievements()
        {
            Login();
            SocialPlatformFactory.Instance.ShowAchievementsUI();
        }

        public void UnlockAchievement(string identifier)
        {
            if (isAuthed)
                SocialPlatformFactory.Instance.ReportProgress(MapAchievement(identifier), 100, null);
        }

        public string MapAchievement(string id)
        {
            // Without a mapper, the id is used as given.
            return SocialPlatformFactory.AchievementMapperInstance != null
                ? SocialPlatformFactory.AchievementMapperInstance.MapId(id)
                : id;
        }

        public string MapLeaderboard(string id)
        {
            return SocialPlatformFactory.LeaderboardMapperInstance != null
                ? SocialPlatformFactory.LeaderboardMapperInstance.MapId(id)
                : id;
        }
    }
}
