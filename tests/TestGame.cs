using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One running game for all tests, as the host runs it: the scenes are registered once, objects kept
/// across loads stay, and each test goes to its scene and plays it with the host's commands.
/// </summary>
public static class TestGame
{
    public static readonly List<string> Sounds = new List<string>();
    public static readonly List<string> Log = new List<string>();
    public static readonly List<string> Loaded = new List<string>();

    static TestGame()
    {
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "firefighter-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(EngineHost.PersistentDataPath);
        Scenes.RegisterAll();
        EngineHost.SceneLoaded += name => Loaded.Add(name);
        EngineHost.SoundStarted += (source, clip) => Sounds.Add(clip.name);
        Debug.sink = line => Log.Add(line);
    }

    /// <summary>Waits out a running load, then loads the scene now; the records start afresh.</summary>
    public static void Load(string scene)
    {
        for (int i = 0; i < 200 && Loader.IsLoading(); i++)
            EngineHost.Step(Commands.Frame);
        EngineHost.Seed(1);
        Sounds.Clear();
        Log.Clear();
        Loaded.Clear();
        EngineHost.LoadScene(scene);
    }

    /// <summary>
    /// Loads a scene of the test's own, built by the action; objects kept across loads stay, as in the
    /// game.
    /// </summary>
    public static void Build(Action build)
    {
        EngineHost.RegisterScene("test", build);
        Load("test");
    }

    /// <summary>Runs host commands, one a line.</summary>
    public static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Commands.Run(command);
    }
}
