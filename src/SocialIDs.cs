/*
 * Constant leaderboard identifiers for the high score board on iOS and Google Play.
 */
using UnityEngine;

public sealed class SocialIDs : MonoBehaviour {
    public const string highscoreLeaderboardIos = "IOS_HIGHSCORE_LEADERBOARD_ID";
    public const string highscoreLeaderboardGplay = "GPLAY_HIGHSCORE_LEADERBOARD_ID";
}
