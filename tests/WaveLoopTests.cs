using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using static GameScene;

public class WaveLoopTests : EngineTest
{
    // A started wave counts down, is won when its time runs out, and the panel counts down to the next wave.
    [Fact]
    public void AWaveCountsDownIsWonAndThePanelStartsTheNext()
    {
        Random.InitState(1);
        StartGame();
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
        MaxWaveReachedInformation.SetMaxReachedWaveNum(3);
        Random.InitState(1);
        StartGame();
        int lost = 0; long points = 0;
        Manager.GameLost += () => { lost++; points = GameSessionStatsFactory.Instance.Points; };
        EngineHost.Run(20.1f);
        PlaceHorde();
        RunUntil(() => lost != 0, 100);
        EngineHost.Run(1);

        Assert.Equal(1, lost);
        Assert.False(Manager.WaveInfo.IsWaveRunning);
        Assert.Equal("progression:Fail:prestige_0:wave_2", GameAnalytics.Events.Last(e => e.StartsWith("progression:")));
        Assert.True(points > 0);
        Restart();
        Assert.Equal((points, 3), (GameHighscore.LoadHighscore(), MaxWaveReachedInformation.MaxReachedWaveNum));
        Assert.Matches(@"Leaderboards: \S+ " + points + @"\s*$", Logged(SYMETRO.Social.SocialAccess.Instance.ShowLeaderboards));
    }
}
