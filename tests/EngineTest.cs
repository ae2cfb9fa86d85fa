using System;
using System.IO;
using System.Reflection;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty engine, an empty save and fresh game singletons.
/// </summary>
public abstract class EngineTest : IDisposable
{
    static EngineTest()
    {
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
    }

    protected EngineTest()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Restart();
    }

    /// <summary>
    /// What a restart of the game drops: the save is read anew and the lazily made singletons are made again.
    /// </summary>
    protected static void Restart()
    {
        PlayerPrefs.Reload();
        foreach (var type in new[] { typeof(GameBalance), typeof(UserLevelFactory), typeof(GameSessionStatsFactory), typeof(GameSettingsFactory), typeof(CharacterIdentityFactory),
            typeof(SYMETRO.Social.SocialAccess), typeof(SYMETRO.Social.SocialPlatformFactory) })
        foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (field.FieldType == type || field.Name.ToLower().TrimStart('_') == "instance") field.SetValue(null, null);
    }

    /// <summary>
    /// Sets a serialized field, as the scene's serialized data does.
    /// </summary>
    protected internal static T Set<T>(T o, string field, object value)
    {
        GameScene.Set(o, field, value);
        return o;
    }

    /// <summary>
    /// What the action writes to the log.
    /// </summary>
    protected static string Logged(Action action)
    {
        var (log, console) = (new StringWriter(), Console.Out);
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>
    /// A new object of the given name under the parent.
    /// </summary>
    protected static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// A new object under the parent's, named after T, with a T.
    /// </summary>
    protected static T Child<T>(Component parent) where T : Component => Child(parent.gameObject, typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// A survivor that only walks: a pathfinding agent and a character of 100 health.
    /// </summary>
    protected static CharacterBehaviour WalkingSurvivor()
    {
        var survivor = new GameObject("Survivor", typeof(AIPath)).AddComponent<CharacterBehaviour>();
        survivor.AssignCharacter(new Character(new CharacterIdentity(), new CharacterStats(100, 10, 1, 1, 1, 1)));
        return survivor;
    }

    /// <summary>
    /// Loads the "Game" scene; setup runs on the built scene (and, without zombies, its zombies are removed) before
    /// its first frame; then the player taps Start unless start is false, and one more frame runs if frameAfterStart.
    /// </summary>
    protected static void StartGame(Action setup = null, bool start = true, bool withoutZombies = false, bool frameAfterStart = false)
    {
        GameScene.Register();
        SceneManager.LoadScene("Game");
        setup?.Invoke();
        if (withoutZombies) foreach (var zombie in UnityEngine.Object.FindObjectsOfType<StupidEnemy>()) UnityEngine.Object.Destroy(zombie.gameObject);
        EngineHost.Frame();
        if (!start) return;
        GameScene.StartButton.onClick.Invoke();
        if (frameAfterStart) EngineHost.Frame();
    }

    public void Dispose() => EngineHost.Reset();
}
