using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test starts from an empty engine, the game's statics as they were
/// first loaded, and empty preferences in a temporary file. Commands go through the example host.
/// </summary>
public abstract class GameTest
{
    static readonly List<(FieldInfo field, object value)> Statics;
    protected readonly StringWriter Printed = new StringWriter();
    readonly Host host;

    static GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "goat-tests-" + Guid.NewGuid() + ".prefs"));
        PlayerPrefs.Reload();
        Scenes.Register();
        Statics = typeof(EventHandler).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => (f, Copy(f.GetValue(null)))).ToList();
    }

    static object Copy(object value) => value is Array array ? array.Clone() : value;

    protected GameTest()
    {
        EngineLoop.Reset();
        foreach (var (field, value) in Statics)
            field.SetValue(null, Copy(value));
        PlayerPrefs.DeleteAll();
        UserPrefs.Load();
        UnityEngine.Random.InitState(1);
        AdNetwork.RewardedVideoReady = true;
        SystemInfo.systemMemorySize = 4096;
        host = new Host { Output = Printed };
    }

    /// <summary>Runs host commands, one a line; returns what they printed.</summary>
    protected string Run(string commands)
    {
        int start = Printed.ToString().Length;
        foreach (string line in commands.Split('\n'))
            host.Execute(line.Trim());
        return Printed.ToString().Substring(start);
    }

    protected static GameObject Find(string path) => Host.Find(path);

    protected static T Get<T>(string path) where T : Component => Find(path).GetComponent<T>();

    protected static bool Active(string path) => Find(path).activeSelf;

    protected static string Target => Get<Refrences>("Refrences").targetCountText.text;

    /// <summary>Loads the gameplay scene in a mode and level, past the intro, with control given.</summary>
    protected void Play(Variables.ModeType mode, int level = 3)
    {
        Variables.currentModeType = mode;
        UserPrefs.currentLevel = level;
        Run("load " + Constants.SCENE_EPISODE1 + "\nstep 1.7\ncall Goat PlayerController.EnableControl\nstep 0.2");
    }
}
