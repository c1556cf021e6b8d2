// Test helper: a fresh start of the game in this process. The scripts keep static state (instances,
// flags, events), so every static field of the game's and the host's assemblies is put back to the
// value it had at load, and PlayerPrefs moves to a new empty file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static List<(FieldInfo field, object value)> initial;
    public static readonly StringBuilder Log = new StringBuilder();

    static IEnumerable<FieldInfo> StaticFields() =>
        new[] { typeof(UIManager).Assembly, typeof(Host).Assembly }
            .SelectMany(a => a.GetTypes())
            .Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral);

    /// <summary>Puts the statics back, starts with the given PlayerPrefs file (a new one by default) and launches.</summary>
    public static void Launch(string prefs = null, string remoteSettings = null)
    {
        Reset(prefs, remoteSettings);
        Host.Launch();
    }

    /// <summary>A fresh engine with nothing loaded.</summary>
    public static void Reset(string prefs = null, string remoteSettings = null)
    {
        if (initial == null) initial = StaticFields().Select(f => (f, f.GetValue(null))).ToList();
        foreach (var (field, value) in initial)
        {
            if (!field.IsInitOnly) field.SetValue(null, value);
            else if (field.GetValue(null) is IDictionary d) d.Clear();
            else if (field.GetValue(null) is IList l && !l.IsFixedSize) l.Clear();
        }
        Environment.SetEnvironmentVariable("GAME_PREFS", prefs ?? NewPrefs());
        Environment.SetEnvironmentVariable("GAME_REMOTE_SETTINGS", remoteSettings);
        Log.Clear();
        UnityEngine.Debug.Output = line => Log.AppendLine(line);
    }

    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");

    public static void Run(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
    }

    public static string Show() => Host.Show();

    public static UnityEngine.GameObject Panel(string tag) => ReferenceManager.instance.uiManager.PanelsRerefences[tag];

    /// <summary>Waits for the ball to be placed, clears the way (obstacles and their gems) unless told not to, kicks and waits for the result.</summary>
    public static void Kick(float x = 0, float y = 1, bool clearWay = true)
    {
        Run("wait 2");
        if (clearWay) GameplayReferences.instance.obstaclemanager.DestroyALL();
        Run(FormattableString.Invariant($"swipe {x} {y}"), "wait 0.7");
    }

    /// <summary>A fresh launch, then the mode's button and Play, until the match has kicked off.</summary>
    public static void StartMatch(string mode = "OnQuickMatch")
    {
        Launch();
        Run("wait 3", "popup OK", "tap MainMenu " + mode, "tap MainMenu OnPlayButton", "wait 5");
    }
}
