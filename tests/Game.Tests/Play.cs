using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A player at the example: a fresh save folder, the game started at its Menu, commands typed in.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        Console.SetOut(log);
        Launch();
    }

    protected static void Launch()
    {
        Host.Reset();
        Game.Start();
    }

    /// <summary>Quits and starts the program again on the same save.</summary>
    protected static void Restart()
    {
        Host.Quit();
        Launch();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int start = log.GetStringBuilder().Length;
        foreach (string command in commands)
            Game.Command(command);
        return log.ToString().Substring(start);
    }

    protected string Screen() => Do("screen");

    protected string Line(string name) => Screen().Split('\n').Select(l => l.TrimEnd()).FirstOrDefault(l => l.StartsWith(name + ": ") || l.StartsWith("[" + name + "]"));

    protected void CloseDialogs() => Do("click Close", "click Close");

    /// <summary>From the menu into a career competition, its story line closed.</summary>
    protected void Career(int competition = 1, int arena = 0)
    {
        CloseDialogs();
        Do("click Career", "click Arena" + arena, "click Competition " + competition, "click Start Derby", "wait 0.1", "click Close", "wait 0.1");
    }

    /// <summary>Pause, kill all bots, close the pause menu, and wait for the win screen.</summary>
    protected void Win() => Do("click Pause", "click KillAllBots", "click Resume", "wait 2");

    protected static CarHP[] Cars => Object.FindObjectsOfType<CarHP>();

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public void Dispose()
    {
        Host.Reset();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Directory.Delete(folder, true);
    }
}
