/*
 * Plays one game to its loss with ads set up, then checks the game-over screen's figures and the
 * reload that New game starts. The ad objects are built inactive, so the platform list is set
 * before their components wake. The saved counter at 12 makes an interstitial due, and the checks
 * after the tap show it was used and the counter went back to 1.
 */
using ChartboostSDK;
using SYMETRO.Ads;
using SYMETRO.Ads.AdPlatforms;
using UnityEngine;
using Xunit;
using static GameScene;
using SaveFile = SYMETRO.SaveX.SaveFactory.SaveFile;

public class GameOverTests : EngineTest
{
    // The game-over screen shows the lost game's figures; New game shows a due interstitial and reloads "Game" behind the loading screen.
    [Fact]
    public void TheScreenShowsTheGameAndNewGameReloadsBehindTheLoadingScreen()
    {
        // A fixed seed keeps the horde fight and its loot repeatable, so kills and looted scrap
        // come out above zero.
        Random.InitState(2);
        StartGame(() =>
        {
            var ads = new GameObject("Ads");
            ads.SetActive(false);
            Set(ads.AddComponent<AdController>(), "platforms", new AbstractAdPlatform[] { ScriptableObject.CreateInstance<ChartboostPlatform>() });
            ads.AddComponent<ManagedInterstitialAdController>();
            ads.SetActive(true);
            SaveFile.SetInt("games_since_last_int_ad", 12);
        });
        EngineHost.Run(2);
        GameSessionStats stats = null;
        // The handler captures the session stats singleton at the moment of loss, before New game
        // makes a fresh one.
        Manager.GameLost += () => stats = GameSessionStatsFactory.Instance;
        PlaceHorde();
        // RunUntil stops as soon as the handler has fired, with 100 as its limit.
        RunUntil(() => stats != null, 100);

        Assert.True(GameOver.GetComponent<Animator>().GetBool("open"));
        Assert.True(stats.Kills > 0 && stats.LootedScrap > 0);
        Assert.Equal(new[] { $"{stats.Kills}", $"You scored {stats.Points} points", $"{stats.LootedScrap}", $"{stats.LootedParts}", $"Survived wave {Manager.WaveInfo.WaveNumber}", $"{stats.Points}" },
            new[] { KillText.text, PointsText.text, ScrapText.text, PartsText.text, WaveText.text, HighscoreText.text });
        Assert.True(HighscoreBadge.activeSelf);

        // The lost game's manager tells the two scenes apart: it is still current 0.4 seconds
        // after the tap, while the loading screen shows, and has been replaced by 0.8 seconds.
        var lostGame = Manager;
        NewGameButton.onClick.Invoke();
        Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
        Assert.Equal(1, SaveFile.GetInt("games_since_last_int_ad"));
        EngineHost.Run(0.4f);
        Assert.True(LoadingScreen.gameObject.activeSelf);
        Assert.Same(lostGame, Manager);
        EngineHost.Run(0.4f);
        Assert.NotSame(lostGame, Manager);
        EngineHost.Run(1);
        Assert.False(LoadingScreen.gameObject.activeSelf);
        // The reloaded game starts at wave 0 with 0 points.
        Assert.Equal((0, 0L), (Manager.WaveInfo.WaveNumber, GameSessionStatsFactory.Instance.Points));
    }
}
