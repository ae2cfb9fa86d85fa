/*
 * Debug hooks that submit a fixed score to one leaderboard and then open that leaderboard, going
 * through SocialAccess for both steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;
using System;
using GooglePlayGames;
using SYMETRO.Social;

public class DebugCommands : MonoBehaviour
{
    const string leaderboard = "com.leaderboard.name";

    public void SubmitCurrentLevel()
    {
        // Reading Instance creates the SocialAccess singleton on first use, and its constructor
        // starts a login attempt.
        SocialAccess access = SocialAccess.Instance;
        int score = 34498;

        if (SocialAccess.SignedIn)
        {
            Debug.Log("Submitting score");
            // The submit result is ignored, so the board opens whether or not the report
            // succeeded.
            Action<bool> callback = val => { ScoreWasSubmitted(); };
            SocialAccess.Instance.ReportScore(score, leaderboard, callback);
            return;
        }
    }

    public void ScoreWasSubmitted()
    {
        Debug.Log("Score was submitted, Loading leaderboard");
        ShowCurrentLevelBoard();
    }

    public void ShowCurrentLevelBoard()
    {
        SocialAccess.Instance.ShowLeaderboard(leaderboard);
    }
}
