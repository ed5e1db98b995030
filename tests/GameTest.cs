using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world per test: its own data folder and statics, the example's scene, its output captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "hairgame-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Directory.CreateDirectory(dir);
        Console.SetOut(output);
        UnityEngine.Random.InitState(1);
        // statics that outlive Engine.Reset, as a new process would have them
        typeof(DataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GameAction).GetField("tutorialStep", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
    }

    /// <summary>
    /// Saves the given preferences (key, value pairs), then opens the game on them.
    /// </summary>
    protected void Open(params object[] prefs)
    {
        Engine.Reset();
        Application.persistentDataPath = dir;
        for (int i = 0; i < prefs.Length; i += 2)
        {
            if (prefs[i + 1] is int)
            {
                PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
            }
            else
            {
                PlayerPrefs.SetString((string)prefs[i], prefs[i + 1].ToString());
            }
        }
        PlayerPrefs.Save();
        GameScenes.Open(dir);
        Engine.Run(0.5f);
    }

    /// <summary>
    /// Runs the example's commands and returns what they printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
        Assert.Empty(Engine.Errors);
        return output.ToString().Substring(start);
    }

    protected static T Get<T>(string path)
    {
        GameObject go = Program.Find(path);
        Assert.True(go != null, "no object at " + path);
        return go.GetComponent<T>();
    }

    protected static int Prefs(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        Directory.Delete(dir, true);
    }
}
