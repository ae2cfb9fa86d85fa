// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): a local sign-in and leaderboard service.
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// A social platform on this machine (see UnityEngine.SocialPlatforms.Local): its user signs in when
    /// asked, reported scores and achievement progress are kept, and a board is shown by writing it out.
    /// </summary>
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;

        static PlayGamesPlatform() { EngineHost.OnReset += () => instance = null; }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        /// <summary>Makes this the platform behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            if (DebugLogEnabled) Debug.Log("Play Games platform activated");
            return Instance;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            LoadScores(leaderboardId, scores =>
                Debug.Log("Leaderboard " + leaderboardId + ":" + string.Concat(scores.Select(s => "\n" + s.rank + ". " + s.userID + " (" + s.formattedValue + ")"))));
        }
    }
}
