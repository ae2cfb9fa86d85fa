/*
 * Plays the "Game" scene without a player and prints what happens. Main points the data path at a
 * temp folder, clears PlayerPrefs, seeds Random, registers and loads the scene, then plays a
 * scripted first game and, after New game, a second one. Step advances one frame, subscribes to a
 * newly built scene through Hook, and prints only the values that changed. The shared fields carry
 * state between frames: the hooked manager, the lost flag, the last known survivor names and the
 * last shown values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static GameScene;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// The host: loads the "Game" scene and plays it as a player would, by the calls its buttons and clicks
/// make, printing what the game shows as it happens.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the manager already subscribed to. Step compares it with Manager so each new build is
    /// hooked exactly once.
    /// </summary>
    static RAGameManager hooked;
    /// <summary>
    /// Set by the GameLost handler and cleared at the start of each game.
    /// </summary>
    static bool lost;
    static string[] alive = new string[0];
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    public static int Main()
    {
        // A fresh install in a folder of its own, and a fixed seed, so every run is the same.
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-example"));
        PlayerPrefs.DeleteAll();
        Random.InitState(42);
        Register();
        SceneManager.LoadScene("Game");

        PlayGame(firstGame: true);
        Say("The player clicks New game");
        // The old manager is kept so the wait below ends only once a new scene is built and the
        // loading screen is gone, or after 10 seconds.
        var oldScene = Manager;
        NewGameButton.OnPointerClick(null);
        RunUntil(() => Manager != oldScene && !LoadingScreen.gameObject.activeSelf, 10, Step);
        PlayGame(firstGame: false);
        return 0;
    }

    static void PlayGame(bool firstGame)
    {
        lost = false;
        // A first Step hooks the scene and records baseline values, so nothing is printed for
        // their first readings.
        Step();
        Say("The player taps Start");
        StartButton.OnPointerClick(null);
        Run(1);
        if (firstGame)
        {
            // Parts loot is also a ScrapItem, so the name filter picks real scrap; First throws if
            // none exists.
            var item = Object.FindObjectsOfType<ScrapItem>().First(i => i.name.StartsWith("Scrap"));
            Say($"The player clicks the scrap at {item.transform.position}");
            Click(item.transform.position, Step);
            Say("The player opens the daily gift (heal tokens)");
            HealBundle.addTokens();
            Say($"Heal tokens shown: {TokensText.text}");
            RunUntil(() => Wounded() != null, 30, Step);
            var hurt = Wounded();
            if (hurt != null)
            {
                var stats = hurt.Character.Stats;
                Say($"{hurt.Character.Name} is hurt ({stats.CurrentHealth} hp); the player picks Heal and clicks on them");
                // The first toggle is Heal's, the only listed usable.
                Toggles.GetComponentsInChildren<Toggle>().First().OnPointerClick(null);
                Click(hurt.Position, Step);
                Say($"{hurt.Character.Name} now has {stats.CurrentHealth} hp; heal tokens shown: {TokensText.text}");
            }
            RunUntil(() => NextWavePanel.gameObject.activeSelf || lost, 60, Step);
            UI.ShowUpgradeScreen();
            Run(0.5f);
            // Keeps upgrading until TryUpgrade returns false.
            while (Shelter.TryUpgrade())
                Say($"The player upgrades the shelter to level {Shelter.CurrentLevel}");
            UI.ShowHud();
            Step();
            Say($"Back on the HUD, survivors shown: {CapacityText.text}");
            var count = alive.Length;
            // Waits up to 120 seconds for a survivor to die, which frees room to buy one.
            RunUntil(() => alive.Length < count || lost, 120, Step);
            Say($"The player taps Buy survivor (scrap {GameBalance.Instance.ScrapBalance.Amount})");
            BuySurvivorButton.OnPointerClick(null);
            Say($"Survivors shown: {CapacityText.text}");
        }
        else
        {
            Run(2);
            Say("A horde of 20 zombies walks in");
            // x = -8 + (i % 5) * 4 runs from -8 to 8. The first ten zombies go at y 4.5 and the
            // rest at -4.5. Example: i = 12 lands at (0, -4.5).
            for (int i = 0; i < 20; i++) PlaceZombie(new Vector3(-8 + (i % 5) * 4, i < 10 ? 4.5f : -4.5f, 0));
        }
        RunUntil(() => lost, 600, Step);
        Run(1);
        Say($"Game over screen open: {GameOver.GetComponent<Animator>().GetBool("open")}; kills {KillText.text}, '{PointsText.text}', " +
            $"scrap {ScrapText.text}, parts {PartsText.text}, '{WaveText.text}', highscore {HighscoreText.text}, " +
            $"new highscore badge {(HighscoreBadge.activeSelf ? "SHOWN" : "hidden")}");
    }

    static CharacterBehaviour Wounded() =>
        Object.FindObjectsOfType<CharacterBehaviour>().FirstOrDefault(c => c.Character.Stats.CurrentHealth < c.Character.Stats.MaxHealth);

    static void Run(float seconds) => RunUntil(() => false, seconds, Step);

    static void Say(string line) => Console.WriteLine($"[{Time.time,6:0.00}] {line}");

    /// <summary>Prints the line when the value differs from the one seen on the last frame.</summary>
    static void OnChange(string key, string value, string line, bool show = true)
    {
        // The first value for a key is stored silently; later values are printed only when they
        // differ and show is true.
        if (shown.TryGetValue(key, out var old) && old != value && show) Say(line);
        shown[key] = value;
    }

    /// <summary>One frame, then what changed on screen.</summary>
    static void Step()
    {
        EngineHost.Frame();
        if (hooked != Manager) Hook();
        var names = GameSettingsFactory.Instance.Characters.Select(c => c.Name).ToArray();
        // Names missing since the last frame are reported as dead, except after the game is lost.
        foreach (var dead in alive.Except(names)) if (!lost) Say($"{dead} died");
        alive = names;
        var kills = GameSessionStatsFactory.Instance.Kills;
        // Passing kills > 0 as show keeps a reset to zero silent.
        OnChange("kills", kills.ToString(), $"Zombie killed (kills {kills})", kills > 0);
        var time = TimeText.text;
        // The remaining time is printed only during a wave and only on values ending in 0 or 5.
        OnChange("time", time, $"Remaining time shown: {time}", Manager.WaveInfo.IsWaveRunning && (time.EndsWith("0") || time.EndsWith("5")));
        var next = NextWavePanel.gameObject.activeSelf ? NextWaveText.text : "";
        // shown["next"] is read before OnChange stores the new value, so the panel's first text is
        // skipped and only its later changes print.
        OnChange("next", next, $"Between waves, the panel shows: next wave in {next}", next != "" && shown["next"] != "");
        var b = GameBalance.Instance;
        var balance = $"scrap {b.ScrapBalance.Amount}, parts {b.PartsBalance.Amount}, crowbars {b.CrowbarBalance.Amount}";
        OnChange("balance", balance, "Balance: " + balance);
        var loading = LoadingScreen.gameObject.activeSelf;
        OnChange("loading", loading.ToString(), loading ? "Loading screen shown" : "Loading screen hidden");
    }

    /// <summary>Listens to the game's events of a newly built scene.</summary>
    static void Hook()
    {
        // m is captured so the GameLost handler reports this manager's wave even after a later
        // build.
        var m = hooked = Manager;
        Say("Scene \"Game\" loaded");
        m.WaveStarted += w =>
        {
            Say($"Wave {w} started");
            // Zombies walk in at the map's edges as each wave starts, more every wave.
            for (int i = 0; i < 2 * w; i++) PlaceZombie(new Vector3(Random.value < 0.5f ? -8.5f : 8.5f, Random.Range(-4.5f, 4.5f), 0));
        };
        m.WaveWon += w => Say($"Wave {w} won");
        m.GameLost += () => { lost = true; Say($"Game lost in wave {m.WaveInfo.WaveNumber}"); };
        Spawner.FinishedSpawning += s => Say("Survivors: " + string.Join(", ", s.Select(c => c.Character.Name)) + $" ({CapacityText.text})");
        Looter.LootInformationUpdated += () => Say($"Found scrap: {Looter.AlreadyFoundScrap} of {Looter.ScrapAvailableInRound}");
    }
}
