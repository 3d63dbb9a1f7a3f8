using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// For tests that run the game's classes in this process: an empty engine and an empty save folder,
/// with a script's exception failing the test.
/// </summary>
public static class TestEngine
{
    public static string Fresh()
    {
        string folder = PlayerRun.NewDataFolder();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
        EngineLoop.Reset();
        PlayerPrefs.Reload();
        EngineLoop.RethrowExceptions = true;
        return folder;
    }

    /// <summary>A new process reads the save again: forget the singletons' objects and the prefs read.</summary>
    public static void Restart()
    {
        EngineLoop.Reset();
        PlayerPrefs.Reload();
    }
}
