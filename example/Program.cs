using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: does Unity's part. It registers the scenes, loads "start", runs the frames and reads
/// the player's actions as commands on standard input, one a line.
/// </summary>
public static class Program
{
    /// <summary>Optional arguments: --seed N makes the game's random choices repeat from run to run.</summary>
    public static void Main(string[] args)
    {
        int seed = Array.IndexOf(args, "--seed");
        if (seed >= 0 && seed + 1 < args.Length)
            EngineHost.Seed(int.Parse(args[seed + 1]));
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineHost.SceneLoaded += name => Console.WriteLine("scene: " + name);
        EngineHost.ClickMissed += label => Console.WriteLine("no button " + label);
        EngineHost.SoundStarted += (source, clip) => Console.WriteLine("sound: " + clip.name + (source.volume > 0f ? "" : " (muted)"));
        Scenes.RegisterAll();
        EngineHost.LoadScene("start");
        string line;
        while ((line = Console.ReadLine()) != null && !EngineHost.QuitRequested)
        {
            line = line.Trim();
            if (line.Length > 0 && !line.StartsWith("#"))
            {
                Console.WriteLine("> " + line);
                Commands.Run(line);
            }
        }
        Commands.Wait(5f);
    }
}
