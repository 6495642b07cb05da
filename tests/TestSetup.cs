using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game keeps its state in statics (singletons, PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestSetup
{
    // Saves go to a fresh folder, never to the user's own game data.
    [ModuleInitializer]
    public static void UseTemporaryDataPath()
    {
        var path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", path);
    }
}

/// <summary>
/// Each test starts on an empty stand-in engine with no saves.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
    }

    protected static T Make<T>(string name = "o") where T : Component => new GameObject(name).AddComponent<T>();
}
