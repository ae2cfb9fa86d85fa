/*
 * Checks the ad layer through AdController and its platform assets. Rewarded ads watched on the TV
 * pay scrap and parts. The TV screen hides when the chosen platform has no rewarded ad. The
 * interstitial shows between games on a cadence and makes up a missed game later. A platform order
 * served over HTTP on the loopback address resets the platforms' priorities. Each test registers
 * and loads its own scene and changes priorities by hand, followed by UpdateWeightedPlatforms.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ChartboostSDK;
using SYMETRO.Ads;
using SYMETRO.Ads.AdPlatforms;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameScene;
using static RewardTests;

public class AdTests : EngineTest
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test gets its own
    /// Chartboost asset.
    /// </summary>
    readonly ChartboostPlatform chartboost = Asset<ChartboostPlatform>();

    /// <summary>
    /// This adds an AdController and sets its platforms field to the given platforms, in the order
    /// given.
    /// </summary>
    static void Ads(params AbstractAdPlatform[] platforms) => Set(new GameObject("Ads").AddComponent<AdController>(), "platforms", platforms);

    // Each ad watched on the TV grants scrap and parts by the TV level once; with no rewarded ad ready the TV hides and grants nothing.
    [Fact]
    public void WatchingTvGrantsScrapAndPartsByTvLevelOncePerAd()
    {
        var unity = Asset<UnityAdPlatform>("priority", 0);
        Upgradable tv = null;
        GameObject screen = null;
        Button button = null;
        EngineHost.RegisterScene("tv", () =>
        {
            Ads(chartboost, unity);
            BuildDisplay();
            new GameObject("Prestige").AddComponent<PrestigeManager>();
            var go = new GameObject("TV");
            // Every level costs 0, so the three TryUpgrade calls below need no balance.
            tv = Set(Set(go.AddComponent<Upgradable>(), "id", "tv"), "levelCosts", new long[] { 0, 0, 0, 0 });
            var watcher = Set(Set(go.AddComponent<PartsAndScrapTvWatcher>(), "tvUpgradable", tv), "tvWatcher", go.AddComponent<TVWatcher>());
            Set(Set(watcher, "partsRewardType", Asset<PartsRewardType>()), "scrapRewardType", Asset<ScrapRewardType>());
            screen = Child(go, "Screen");
            button = Child(go, "Button").AddComponent<Button>();
            Set(go.AddComponent<TvWatcherButton>(), "representationToActivate", screen);
        });
        SceneManager.LoadScene("tv");
        // The rewards asserted below, 15 scrap and 1 part per ad, are the ones for the level these
        // three upgrades reach.
        for (int i = 0; i < 3; i++) tv.TryUpgrade();
        var balance = GameBalance.Instance;

        for (int ad = 1; ad <= 2; ad++)
        {
            EngineHost.Frame();
            Assert.True(screen.activeSelf);
            // Invoking onClick calls the listeners directly, without the IsActive and
            // IsInteractable checks that OnPointerClick makes.
            button.onClick.Invoke();
            EngineHost.Run(0.1f);
            // After ad n the totals must be 15n scrap and n parts, for example 30 and 2 after the
            // second ad.
            Assert.Equal(new[] { 15f * ad, 1f * ad }, new[] { balance.ScrapBalance.Amount, balance.PartsBalance.Amount });
        }

        // A video raises complete, dismiss and close, and is reported once.
        var reports = new List<bool>();
        chartboost.ShowRewardedAd(reports.Add);
        EngineHost.Frame();
        Assert.Equal(new[] { true }, reports);

        // Unity Ads has its default placement ready but not the rewarded one.
        (chartboost.Priority, unity.Priority) = (0, 1);
        UnityEngine.Advertisements.Advertisement.EmptyPlacements.Add("rewardedVideo");
        // The weighted platforms are rebuilt after the priority swap, and one frame runs before
        // the screen is checked.
        AdController.Instance.UpdateWeightedPlatforms();
        EngineHost.Frame();
        Assert.False(screen.activeSelf);
        button.onClick.Invoke();
        EngineHost.Run(0.1f);
        // Scrap stays at 30, the 15 from each earlier ad, because this click had no rewarded ad to
        // play.
        Assert.Equal(30f, balance.ScrapBalance.Amount);
    }

    // After each game the interstitial shows once enough games have passed; when none is loaded it is tried again next game.
    [Fact]
    public void TheInterstitialAfterAGameShowsWhenDue()
    {
        ManagedInterstitialAdController interstitials = null;
        EngineHost.RegisterScene("game", () => { Ads(chartboost); interstitials = new GameObject("Interstitials").AddComponent<ManagedInterstitialAdController>(); });
        var shown = new List<int>();
        for (int game = 1; game <= 15; game++)
        {
            SceneManager.LoadScene("game");
            EngineHost.Frame();
            // Only game 9 drops Chartboost to priority 0. The expected shows at 10 and 15
            // therefore count on no interstitial being shown in that game.
            chartboost.Priority = game == 9 ? 0 : 1;
            AdController.Instance.UpdateWeightedPlatforms();
            interstitials.ShowInterestial();
            // A game counts as shown when Chartboost no longer has an interstitial cached for the
            // default location after ShowInterestial.
            if (!Chartboost.hasInterstitial(CBLocation.Default)) shown.Add(game);
        }
        Assert.Equal(new[] { 10, 15 }, shown);
    }

    // A platform order served on this machine sets the platforms' priorities, and the ads follow them.
    [Fact]
    public void APlatformOrderServedHereChangesThePriorities()
    {
        var unity = Asset<UnityAdPlatform>();
        // Port 0 lets the OS choose a free port. The probe stops at once so that HttpListener can
        // take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        var http = new HttpListener();
        http.Prefixes.Add(url);
        http.Start();
        // This answers one request only. It gives unity 0, chartboost 3, and 9 for an id that
        // matches neither platform in this scene.
        Task.Run(() => http.GetContext().Response.Close(Encoding.UTF8.GetBytes(
            "{\"platforms\":[{\"platformId\":\"unity\",\"priority\":0},{\"platformId\":\"chartboost\",\"priority\":3},{\"platformId\":\"other\",\"priority\":9}]}"), false));
        try
        {
            EngineHost.RegisterScene("order", () =>
            {
                Ads(unity, chartboost);
                // The endpoint lies under the listener's prefix, so its request reaches the task
                // above.
                Set(new GameObject("Order").AddComponent<UpdatePlatformOrderingClient>(), "endpointUrl", url + "order");
            });
            SceneManager.LoadScene("order");
            Assert.True(AdController.Instance.IsInterestialLoaded);
            // This polls up to 500 frames, 10 ms apart, about 5 seconds in all, until Chartboost's
            // priority leaves 1.
            for (int i = 0; i < 500 && chartboost.Priority == 1; i++) { Thread.Sleep(10); EngineHost.Frame(); }
        }
        finally { http.Close(); }
        Assert.Equal(new[] { 0, 3 }, new[] { unity.Priority, chartboost.Priority });
        Assert.False(AdController.Instance.IsInterestialLoaded);
        AdController.Instance.PreloadInterestial();
        // With the new order, no interstitial counts as loaded until PreloadInterestial is called.
        Assert.True(AdController.Instance.IsInterestialLoaded);
    }
}
