using System;
using System.IO;
using System.Reflection;
using UnityEngine;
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
        foreach (var type in new[] { typeof(GameBalance), typeof(UserLevelFactory), typeof(GameSessionStatsFactory), typeof(GameSettingsFactory), typeof(CharacterIdentityFactory) })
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

    public void Dispose() => EngineHost.Reset();
}
