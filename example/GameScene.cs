/*
 * Builds the "Game" scene in code and exposes its objects to the host. Register hands Build to
 * EngineHost under the scene name. Each Build creates the camera, managers, spawners, usables and
 * UI, sets their serialized fields through Add, Asset and Set, and stores the new objects in the
 * static fields. The assets from MakeAssets are shared by every build until they are destroyed.
 * Click and RunUntil drive frames the way a player and the clock would.
 */
using System;
using System.Linq;
using System.Reflection;
using Pathfinding;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Amount = GameBalance.GameEconomyAmount;
using Object = UnityEngine.Object;

/// <summary>
/// The "Game" scene wired as in Unity: the project's components, serialized fields and persistent listeners
/// set inside the builder (before Awake). The fields point at the objects of the latest build.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Every Build overwrites these fields, so after a reload they point at the new scene's
    /// objects. The host compares Manager before and after to detect a new build.
    /// </summary>
    public static RAGameManager Manager; public static PrestigeManager Prestige; public static UIFacade UI;
    public static SurvivorManager Survivors; public static SurvivorSpawner Spawner;
    public static CurrencyItemSpawner LootSpawner; public static CurrencyLooter Looter;
    public static Upgradable Shelter, Tv;
    public static Button StartButton, BuySurvivorButton, NewGameButton;
    public static Text TimeText, CapacityText, TokensText, NextWaveText, KillText, PointsText, ScrapText, PartsText, WaveText, HighscoreText;
    public static TimedPanel NextWavePanel; public static UsableToggleGenerator Toggles;
    public static EventBasedUsable Heal; public static TokenBundle HealBundle;
    public static RAGameOverScreen GameOver; public static GameObject HighscoreBadge; public static CanvasGroup LoadingScreen;
    public static Transform[] SurvivorSpawnPoints, LootSpawnPoints;
    // Project assets (made once; again after EngineHost.Reset destroyed the prefabs).
    public static GameObject SurvivorPrefab, ZombiePrefab; public static WeaponItem Bat; public static PersistentSingleUsableTokens HealTokens;
    /// <summary>
    /// These prefabs are used only inside Build, to wire the loot spawner, the world-space feedback
    /// and the usable toggles.
    /// </summary>
    static ScrapItem scrapPrefab, partsPrefab; static CrowbarLoot crowbarPrefab;
    static GameObject numberPrefab, healParticles, emptyTile, togglePrefab; static UsableMeta healMeta;

    /// <summary>
    /// Must run before the scene is loaded by name, as Program does before
    /// SceneManager.LoadScene("Game").
    /// </summary>
    public static void Register() => EngineHost.RegisterScene("Game", Build);

    /// <summary>A zombie at the given spot, as the scene places them.</summary>
    public static StupidEnemy PlaceZombie(Vector3 at) => Object.Instantiate(ZombiePrefab, at, Quaternion.identity).GetComponent<StupidEnemy>();

    /// <summary>A horde of 20 zombies in a 5 by 4 grid around the middle.</summary>
    public static void PlaceHorde()
    {
        // x is i % 5 - 2 and y is i / 5 - 2 (integer division), giving columns -2 to 2 and rows -2
        // to 1. Example: i = 13 gives (1, 0, 0).
        for (int i = 0; i < 20; i++) PlaceZombie(new Vector3(i % 5 - 2, i / 5 - 2, 0));
    }

    /// <summary>
    /// With DeclaredOnly, each type is searched on its own, then the base type. A private field of
    /// a base class is therefore still found, and the most-derived declaration wins. Walking past
    /// the root type reaches null and throws MissingFieldException with the field name.
    /// </summary>
    static FieldInfo Field(Type type, string name) => type == null ? throw new MissingFieldException(name)
        : type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? Field(type.BaseType, name);

    /// <summary>Sets a serialized field (declared on the type or a base type), as the scene's serialized data does.</summary>
    public static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);

    /// <summary>Reads a field (declared on the type or a base type).</summary>
    public static T Get<T>(object target, string field) => (T)Field(target.GetType(), field).GetValue(target);

    /// <summary>
    /// The values alternate name, value. An odd count makes fields[i + 1] run past the end, and a
    /// value of the wrong boxed type makes SetValue throw.
    /// </summary>
    static T Fill<T>(T target, object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2) Set(target, (string)fields[i], fields[i + 1]);
        return target;
    }

    /// <summary>Adds the component with its serialized fields given as name, value pairs; with no object, to a new one named after T.</summary>
    public static T Add<T>(GameObject go = null, params object[] fields) where T : Component => Fill((go ?? new GameObject(typeof(T).Name)).AddComponent<T>(), fields);

    /// <summary>An asset with its serialized fields given as name, value pairs; as Unity loads an asset, they are set before its Awake.</summary>
    public static T Asset<T>(params object[] fields) where T : ScriptableObject => (T)ScriptableObject.CreateInstance(typeof(T), so => Fill(so, fields));

    /// <summary>The player clicks the world point: the mouse over it, the button down, then one frame (by default EngineHost.Frame).</summary>
    public static void Click(Vector3 world, Action frame = null)
    {
        // Camera.main finds the camera tagged MainCamera by Build, so this only works once a scene
        // is built.
        EngineHost.MousePosition = Camera.main.WorldToScreenPoint(world);
        // Button 0 is the left mouse button.
        EngineHost.ClickMouse(0);
        (frame ?? (() => EngineHost.Frame()))();
    }

    /// <summary>Runs frames (by default EngineHost.Frame) until done or maxSeconds of game time have passed.</summary>
    public static void RunUntil(Func<bool> done, float maxSeconds, Action frame = null)
    {
        frame ??= () => EngineHost.Frame();
        // The end time is fixed before the first frame. done is checked before every frame, so
        // nothing runs if it is already true.
        for (float end = Time.time + maxSeconds; Time.time < end && !done();) frame();
    }

    /// <summary>
    /// position is set after parenting and is a world position, so x and y are world coordinates
    /// whatever the parent.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static Text NewText(string name, Transform parent) => Go(name, parent).AddComponent<Text>();

    /// <summary>
    /// Listeners are added in the given order and run in that order on a click.
    /// </summary>
    static Button NewButton(string name, Transform parent, params UnityAction[] onClick)
    {
        var b = Go(name, parent).AddComponent<Button>();
        foreach (var a in onClick) b.onClick.AddListener(a);
        return b;
    }

    /// <summary>
    /// Adding a RectTransform replaces the plain Transform on the object. Screens created with
    /// active false start hidden until UIFacade shows them.
    /// </summary>
    static RectTransform NewScreen(string name, Transform parent, bool active = true)
    {
        var screen = Go(name, parent);
        screen.SetActive(active);
        return screen.AddComponent<RectTransform>();
    }

    /// <summary>
    /// Pairs a wave number with a share; the spawners read these as progression keys.
    /// </summary>
    static ItemWaveProgression Key(int wave, float share) => new ItemWaveProgression { wave = wave, percentage = share };

    static GameObject Prefab(string name, params Type[] components)
    {
        var p = EngineHost.CreatePrefab(name);
        foreach (var t in components) p.AddComponent(t);
        return p;
    }

    /// <summary>
    /// The collider is a trigger of radius 0.3, so survivors overlap loot rather than being blocked
    /// by it.
    /// </summary>
    static T Loot<T>(string name, params object[] fields) where T : AbstractCurrencyLoot
    {
        var p = Prefab(name);
        Add<CircleCollider2D>(p, "radius", 0.3f, "isTrigger", true);
        return Add<T>(p, fields);
    }

    static void MakeAssets()
    {
        // Range 0 makes the bat a melee weapon: EnemyAttackBehaviour swings for weapons of range 0
        // and uses its own meleeRange of 1.
        Bat = Asset<WeaponItem>("range", 0f, "damage", 20, "accuracy", 100, "attackDelay", 0.6f);
        healMeta = Asset<UsableMeta>();
        HealTokens = Asset<PersistentSingleUsableTokens>("id", "heal");

        // AIPath is added here with the other listed components, so the CharacterBehaviour added
        // below finds the pathfinding agent in Awake. AttackExecuter is also present for
        // EnemyAttackBehaviour's doOnEnable.
        var s = SurvivorPrefab = Prefab("Survivor", typeof(AIPath), typeof(AudioSource), typeof(AttackExecuter), typeof(ItemPickUpBehaviour), typeof(CurrencyLootBehaviour));
        var swing = Go("Swing", s.transform);
        Add<MeleeAttackRepresentation>(swing, "swingRenderer", swing.AddComponent<SpriteRenderer>());
        Add<CircleCollider2D>(s, "radius", 0.3f);
        Add<CharacterBehaviour>(s, "startWeapon", Bat);
        Add<EnemyAttackBehaviour>(s, "meleeRange", 1f);
        ZombiePrefab = Prefab("Zombie");
        Add<AIPath>(ZombiePrefab, "maxSpeed", 0.8f);
        Add<CircleCollider2D>(ZombiePrefab, "radius", 0.3f);
        // With 150 health, a zombie takes eight hits of the bat's 20 damage (160) to kill.
        Add<StupidEnemy>(ZombiePrefab, "health", 150, "damage", 30, "attackRange", 0.6f, "attackDelay", 1f);

        // pointsReward is given as a long (10L) because SetValue does not widen a boxed int into a
        // long field.
        scrapPrefab = Loot<ScrapItem>("Scrap", "currencyAmount", new Amount { Scrap = 10 }, "pointsReward", 10L);
        partsPrefab = Loot<ScrapItem>("Parts", "currencyAmount", new Amount { Parts = 2 }, "pointsReward", 20L);
        crowbarPrefab = Loot<CrowbarLoot>("Crowbar");
        numberPrefab = Prefab("Number", typeof(Text));
        healParticles = Prefab("Heal particles", typeof(ParticleSystem), typeof(AttatchableParticleSystem));
        emptyTile = Prefab("Empty tile");
        togglePrefab = Prefab("Usable toggle");
        // The background Image sits on a child, and the Toggle is added to the prefab itself.
        var background = Go("Background", togglePrefab.transform).AddComponent<Image>();
        Add<UsableToggleInstance>(togglePrefab, "background", background, "toggle", togglePrefab.AddComponent<Toggle>());
    }

    static void Build()
    {
        // Only SurvivorPrefab is checked, so all the assets are recreated together whenever it is
        // gone.
        if (SurvivorPrefab == null) MakeAssets();
        var cam = Go("Main Camera");
        // The tag lets Camera.main, and so Click, find this camera.
        cam.tag = "MainCamera";
        // At z -10 the camera is in front of everything placed at z 0.
        cam.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Go("EventSystem").AddComponent<EventSystem>();
        Prestige = Add<PrestigeManager>(Go("Prestige"), "baseCost", new Amount { Parts = 50 });

        var canvas = Go("Canvas").transform;
        var panel = Go("Next wave panel", canvas);
        // The panel starts hidden. Program treats it being active as the time between waves.
        panel.SetActive(false);
        NextWaveText = NewText("Seconds", panel.transform);
        NextWavePanel = Add<TimedPanel>(panel, "secondsText", NextWaveText, "timeUntilNextRound", 3f);
        // Waves last 20 seconds; the manager gets the panel to show between them.
        Manager = Add<RAGameManager>(Go("Game Manager"), "roundLengthInSeconds", 20f, "nextWavePanel", NextWavePanel);
        Go("Leaderboards").AddComponent<LeaderboardManager>();

        var loot = Go("Loot");
        // Twenty-four points on a 6 by 4 grid: x = -7 + column * 2.8 runs from -7 to 7, and y = -4
        // + row * 2.6 runs from -4 to 3.8. Example: i = 7 is column 1, row 1, at (-4.2, -1.4).
        LootSpawnPoints = Enumerable.Range(0, 24).Select(i => Go("Loot spawn " + i, loot.transform, -7 + (i % 6) * 2.8f, -4 + (i / 6) * 2.6f).transform).ToArray();
        // Each progression array holds (wave, share) keys, for example slots from 0.4 at wave 1 to
        // 0.8 at wave 10.
        LootSpawner = Add<CurrencyItemSpawner>(loot, "possibleSpawnPoints", LootSpawnPoints,
            "scrapPrefabs", new[] { scrapPrefab }, "partPrefabs", new[] { partsPrefab },
            "numSlotProgressionInfo", new[] { Key(1, 0.4f), Key(10, 0.8f) }, "partsProgressionInfo", new[] { Key(1, 0.5f), Key(5, 1f) });
        Add<CrowbarItemSpawner>(loot, "crowbarPrefabs", new AbstractCurrencyLoot[] { crowbarPrefab }, "crowbarBaseProbability", 0.2f);
        Looter = loot.AddComponent<CurrencyLooter>();
        // Each feedback type gets its own object, all sharing the one number prefab's Text.
        foreach (var t in new[] { typeof(ScrapWorldSpaceFeedback), typeof(PartsWorldSpaceFeedback), typeof(CrowbarWorldSpaceFeedback) })
            Set(Go(t.Name).AddComponent(t), "numberPrefab", numberPrefab.GetComponent<Text>());

        // The shelter has nine level costs and the TV three; SurvivorManager below takes the
        // shelter as its upgradable.
        Shelter = Add<Upgradable>(Go("Shelter"), "id", "shelter", "upgradeName", "Shelter", "levelCosts", new long[] { 1, 2, 5, 8, 12, 16, 20, 25, 30 });
        Tv = Add<Upgradable>(Go("TV"), "id", "tv", "upgradeName", "TV", "levelCosts", new long[] { 5, 10, 20 });
        Survivors = Add<SurvivorManager>(Go("Survivor Manager"), "survivorCost", new Amount { Scrap = 30 }, "upgradable", Shelter);
        var spawner = Go("Survivor Spawner");
        // The x values are -1, 1, 0 and y is i / 2 in integer division (0, 0, 1), giving spawn
        // points (-1, 0), (1, 0) and (0, 1).
        SurvivorSpawnPoints = new[] { -1, 1, 0 }.Select((x, i) => Go("Spawn " + i, spawner.transform, x, i / 2).transform).ToArray();
        Spawner = Add<SurvivorSpawner>(spawner, "characterPrefab", SurvivorPrefab, "spawnpoints", SurvivorSpawnPoints);
        // Two zombies start at opposite corners before any wave.
        PlaceZombie(new Vector3(-8, 4, 0));
        PlaceZombie(new Vector3(8, -4, 0));

        var usables = Go("Usables");
        usables.AddComponent<UsableManager>();
        usables.AddComponent<WorldMouseClicker>();
        var healer = Add<SurvivorHealer>(usables, "healAmount", 50, "healParticles", healParticles.GetComponent<AttatchableParticleSystem>());
        // The event is built in code, and its listener heals at the clicked position.
        var onUse = new UnityEvent<Vector3>();
        onUse.AddListener(healer.HealAtPosition);
        // A Heal use costs one HealTokens token, and the healer checks whether the position is
        // valid.
        Heal = Add<EventBasedUsable>(usables, "requiredAmountOfTokens", 1, "tokenType", HealTokens, "usableMeta", healMeta, "positionValidator", healer, "onUse", onUse);
        // The bundle adds 3 heal tokens when opened.
        HealBundle = Add<TokenBundle>(Go("Daily gift"), "category", HealTokens, "numberOfTokens", 3);

        var hud = NewScreen("HUD", canvas);
        TimeText = NewText("Remaining time", hud);
        // The field is set under its declared name, Color3.
        Add<RemainingTimeDisplay>(TimeText.gameObject, "Color3", Color.red);
        CapacityText = NewText("Capacity", hud);
        Add<SurvivorCapacityInfoText>(CapacityText.gameObject, "text", CapacityText);
        BuySurvivorButton = NewButton("Buy survivor", hud, Survivors.TryToAddSurvivor);
        TokensText = NewText("Heal tokens", hud);
        Add<RemainingUsesText>(TokensText.gameObject, "category", HealTokens, "usesText", TokensText);
        var toggles = Go("Usable toggles", hud);
        toggles.AddComponent<ToggleGroup>();
        // Heal is the only listed usable, so the generator makes a single toggle.
        Toggles = Add<UsableToggleGenerator>(toggles, "emptyPrefab", emptyTile, "togglePrefab", togglePrefab, "listedUsables", new Usable[] { Heal });
        var tutorial = NewScreen("Tutorial", canvas);
        // Only the HUD and the tutorial start active; the upgrade, night and crate screens are
        // created hidden.
        UI = Add<UIFacade>(Go("UI"), "hudTransform", hud, "tutorialTransform", tutorial, "upgradeTransform", NewScreen("Upgrade", canvas, false),
            "nightTransform", NewScreen("Night", canvas, false), "crateTransform", NewScreen("Crates", canvas, false));
        // ShowHud runs before InitialStartGame because listeners run in the order added.
        StartButton = NewButton("Start", tutorial, UI.ShowHud, Manager.InitialStartGame);

        var over = Go("Game over screen", canvas).transform;
        // The Animator is there for the game over screen; Program reads its "open" bool.
        over.gameObject.AddComponent<Animator>();
        // The assignments inside the arguments store each text and the badge in the static fields
        // as they are created.
        GameOver = Add<RAGameOverScreen>(over.gameObject, "killText", KillText = NewText("Kills", over), "newGameButton", NewGameButton = NewButton("New game", over),
            "partsEarnedText", PartsText = NewText("Parts", over), "pointsText", PointsText = NewText("Points", over),
            "scrapOwnText", ScrapText = NewText("Scrap", over), "waveReachedText", WaveText = NewText("Wave", over),
            "highscoreText", HighscoreText = NewText("Highscore", over), "newHighscoreBadge", HighscoreBadge = Go("New highscore badge", over));

        // The transition is kept across loads (DontDestroyOnLoad); a second copy would remove itself. LoadingScreen keeps pointing at its screen.
        if (Object.FindObjectOfType<TransitionManager>() == null)
        {
            // The loading screen is created hidden with alpha 0.
            var t = Go("Transition");
            var screen = Go("Loading screen", t.transform);
            screen.SetActive(false);
            Add<TransitionManager>(t, "loadingScreen", LoadingScreen = Add<CanvasGroup>(screen, "alpha", 0f));
        }
    }
}
