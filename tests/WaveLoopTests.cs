using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameAnalyticsSDK;
using GooglePlayGames;
using SYMETRO.Social;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameScene;

public class WaveLoopTests : EngineTest
{
    static void Play()
    {
        Random.InitState(1);
        Register();
        SceneManager.LoadScene("Game");
        EngineHost.Frame();
        StartButton.onClick.Invoke();
    }

    // A started wave counts down, is won when its time runs out, and the panel counts down to the next wave.
    [Fact]
    public void AWaveCountsDownIsWonAndThePanelStartsTheNext()
    {
        Play();
        var won = new List<int>();
        Manager.WaveWon += won.Add;
        EngineHost.Run(5.5f);
        Assert.Equal("00:14", TimeText.text);
        EngineHost.Run(14.6f);
        Assert.Equal(new[] { 1 }, won);
        Assert.Equal(1, MaxWaveReachedInformation.MaxReachedWaveNum);
        Assert.True(NextWavePanel.gameObject.activeSelf);
        EngineHost.Run(1.1f);
        Assert.Equal("1", NextWaveText.text);
        EngineHost.Run(2);
        Assert.False(NextWavePanel.gameObject.activeSelf);
        Assert.Equal((2, true), (Manager.WaveInfo.WaveNumber, Manager.WaveInfo.IsWaveRunning));
        Assert.Equal(new[] { "Start:prestige_0:wave_1", "Complete:prestige_0:wave_1", "Start:prestige_0:wave_2" },
            GameAnalytics.Events.Where(e => e.StartsWith("progression:")).Select(e => e.Substring(12)));
    }

    // A game whose survivors all die is lost once and saved, keeps the higher max wave, and its score reaches the leaderboard.
    [Fact]
    public void AGameWhoseSurvivorsAllDieIsLostSavedAndReported()
    {
        foreach (var type in new[] { typeof(SocialAccess), typeof(SocialPlatformFactory) })
            type.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        MaxWaveReachedInformation.SetMaxReachedWaveNum(3);
        Play();
        int lost = 0; long points = 0;
        Manager.GameLost += () => { lost++; points = GameSessionStatsFactory.Instance.Points; };
        EngineHost.Run(20.1f);
        for (int i = 0; i < 20; i++) PlaceZombie(new Vector3(i % 5 - 2, i / 5 - 2, 0));
        for (int i = 0; i < 5000 && lost == 0; i++) EngineHost.Frame();
        EngineHost.Run(1);

        Assert.Equal(1, lost);
        Assert.False(Manager.WaveInfo.IsWaveRunning);
        Assert.Equal("progression:Fail:prestige_0:wave_2", GameAnalytics.Events.Last(e => e.StartsWith("progression:")));
        Assert.True(points > 0);
        Restart();
        Assert.Equal((points, 3), (GameHighscore.LoadHighscore(), MaxWaveReachedInformation.MaxReachedWaveNum));
        long reported = 0;
        PlayGamesPlatform.Instance.LoadScores("GPLAY_HIGHSCORE_LEADERBOARD_ID", s => reported = s.Single().value);
        Assert.Equal(points, reported);
    }
}
