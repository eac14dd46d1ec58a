using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start does: its scenes, its typed commands, and what it shows.
/// </summary>
public static class Play
{
    public static readonly List<string> Log = new List<string>();

    // Loads a scene with fresh PlayerPrefs of the test's own, plus any saved values given.
    public static void Start(string scene, params string[] prefs)
    {
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(file, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS", file);
        Log.Clear();
        Engine.Log = Log.Add;
        Engine.quit = false;
        Scenes.Register();
        Engine.Load(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Program.Execute(c);
    }

    public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.active); }
    public static GameObject Player { get { return Find("Player"); } }
    public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
    public static object Param(string name, string parameter) { return Get<Animator>(name).parameters[parameter]; }
    public static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }
    public static string Scene { get { return Application.loadedLevelName; } }

    public static List<string> Buttons()
    {
        return Engine.buttons.ConvertAll(b => b.Key);
    }

    // Taps the middle of the button drawn with this style, as the screen command tells.
    public static void Press(string style)
    {
        Rect r = Engine.buttons.Find(b => b.Key == style).Value;
        Assert.True(Buttons().Contains(style), style + " is not drawn");
        Engine.Tap(r.x + r.width / 2, UnityEngine.Screen.height - r.y - r.height / 2);
    }

    // Frames until the player reaches x, at most the given seconds.
    public static void RunTo(float x, float seconds = 6)
    {
        for (int i = 0; i < seconds * 60 && Player.transform.position.x < x; i++) Engine.Frame();
    }

    // Waits for the fader, starts the run, and taps jump as the player reaches each x.
    public static void JumpAt(params float[] xs) { JumpAt(1000, 80, xs); }

    static void JumpAt(float jumpX, float jumpY, float[] xs)
    {
        Do("wait 1.2");
        Engine.Tap(jumpX, jumpY);
        foreach (float x in xs)
        {
            RunTo(x);
            Engine.Frame();
            Engine.Tap(jumpX, jumpY);
        }
    }

    // Jumps off the Stop platform and over each obstacle to the Finish.
    public static void ToFinish(float jumpX = 1000, float jumpY = 80)
    {
        JumpAt(jumpX, jumpY, new[] { 19.5f, 31, 46, 58, 76 });
        RunTo(109.4f);
        Do("wait 0.5");
    }
}
