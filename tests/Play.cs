using System;
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the host runs it, on a copy of src/Resources and a fresh PlayerPrefs file.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
    Host host;

    public static string Source
    {
        get
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "src");
        }
    }

    /// <param name="prefs">Saved progress as key=value lines.</param>
    public Play(params string[] prefs)
    {
        foreach (string file in Directory.GetFiles(Path.Combine(Source, "Resources"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(Data, Path.GetRelativePath(Source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        File.WriteAllLines(Path.Combine(Data, "prefs.txt"), prefs);
        Facebook.Unity.FB.Events.Clear();
    }

    public string Level(string name)
    {
        return Path.Combine(Data, "Resources", "GameLevel", name + ".txt");
    }

    public Play Start(string scene = "MainMenu")
    {
        host = new Host(Data, Path.Combine(Data, "prefs.txt"));
        host.Start(scene);
        return this;
    }

    /// <summary>
    /// Runs the commands, "|" between them, and returns what the last one printed.
    /// </summary>
    public string Run(string commands)
    {
        string output = "";
        foreach (string command in commands.Split('|'))
            output = host.Run(command);
        return output;
    }

    /// <summary>
    /// Plays each slider value as a turn and waits for it to settle.
    /// </summary>
    public string Turns(string values)
    {
        foreach (string v in values.Split(' '))
            Run("drag " + v + "|wait 3");
        return Run("show");
    }

    public int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public bool Has(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public void Dispose()
    {
        Directory.Delete(Data, true);
    }
}
