/*
 * Exercises the social layer on two paths: SocialSignIn with DebugCommands over the Unity Social
 * API, and SteamManager used as an ISocialPlatform over Facepunch.Steamworks. Results arrive
 * through callbacks, so each check first advances EngineHost frames or time and then reads the
 * captured values. Logged returns the text an action writes while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYMETRO.Social;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

public class SocialTests : EngineTest
{
    // Signing in lets a score reach its mapped leaderboard, which is then shown, and achievements unlock.
    [Fact]
    public void SigningInReportsScoresToMappedBoardsAndUnlocksAchievements()
    {
        DebugCommands commands = null;
        EngineHost.RegisterScene("menu", () =>
        {
            new GameObject("SignIn").AddComponent<SocialSignIn>();
            commands = new GameObject("Debug").AddComponent<DebugCommands>();
        });
        SceneManager.LoadScene("menu");
        // Sign-in is not done when the scene loads; it is done one frame later.
        Assert.False(SocialAccess.SignedIn);
        EngineHost.Frame();
        Assert.True(SocialAccess.SignedIn);

        // The text SubmitCurrentLevel writes must list the mapped board with its single entry,
        // matched exactly.
        var board = Logged(commands.SubmitCurrentLevel);
        Assert.Contains("Leaderboard GPLAY_HIGHSCORE_LEADERBOARD_ID:\n1. 0 (34498)", board);
        SocialAccess.Instance.UnlockAchievement("first_night");
        // wave_10 is reported at progress 50 and stays not completed, while first_night, unlocked
        // outright, is completed.
        new ArchivementUnlocker().UnlockArchivement("wave_10", 50);
        IAchievement[] achievements = null;
        Social.LoadAchievements(a => achievements = a);
        // Sorted so the check does not depend on the order the achievements load in.
        Assert.Equal(new[] { "first_night:True", "wave_10:False" }, achievements.Select(a => a.id + ":" + a.completed).OrderBy(s => s));
    }

    // The Steam client keeps scores on its leaderboards and achievements, and its overlay shows the user and the board; without Steam they fail.
    [Fact]
    public void SteamClientKeepsScoresAndShowsItsOverlay()
    {
        EngineHost.RegisterScene("steam", () => new GameObject("Steam").AddComponent<SteamManager>());
        SceneManager.LoadScene("steam");
        // Used through ISocialPlatform, the same interface as Social.
        ISocialPlatform steam = SteamManager.Instance;
        Assert.True(steam.localUser.authenticated);
        Assert.Equal(Environment.UserName, steam.localUser.userName);

        // Two boards asked for at once each get their own score.
        var reported = new List<bool>();
        // Both reports go out before any frame runs, so the two requests are pending together;
        // both callbacks must report success.
        steam.ReportScore(1500, "weekly", reported.Add);
        steam.ReportScore(700, "daily", reported.Add);
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { true, true }, reported);
        // Each board holds only its own score, at rank 1.
        Assert.Equal("1500 1", Scores(steam, "weekly"));
        Assert.Equal("700 1", Scores(steam, "daily"));
        steam.ReportProgress("first_night", 100, null);
        Assert.Contains("first_night", SteamManager.SteamClient.Achievements.Unlocked);

        // One frame of the overlay is expected to write the user name and a valid leaderboard.
        var overlay = Logged(() => EngineHost.Frame());
        Assert.Contains("Username: " + Environment.UserName, overlay);
        Assert.Contains("leaderBoard.IsValid: True", overlay);

        // Without Steam running, scores and achievements fail without throwing.
        Facepunch.Steamworks.Client.SteamRunning = false;
        // Reloading the scene after SteamRunning is set false gives a new instance, read again
        // from SteamManager.Instance.
        SceneManager.LoadScene("steam");
        steam = SteamManager.Instance;
        steam.ReportScore(1500, "weekly", reported.Add);
        EngineHost.Run(0.1f);
        // reported[2] is the third callback, from the report made without Steam.
        Assert.False(reported[2]);
        Assert.Equal("", Scores(steam, "weekly"));
        // Must return without throwing.
        steam.ReportProgress("first_night", 100, null);
    }

    /// <summary>
    /// Loads one board, runs 0.1 s so the callback fires, then joins each score as value and rank
    /// with ", "; an empty board gives "".
    /// </summary>
    static string Scores(ISocialPlatform steam, string board)
    {
        IScore[] scores = null;
        steam.LoadScores(board, s => scores = s);
        EngineHost.Run(0.1f);
        return string.Join(", ", scores.Select(s => s.formattedValue + " " + s.rank));
    }
}
