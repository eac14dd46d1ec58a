using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: registers the build list and the scene loader, loads MainMenu (or the scene named on
/// the command line) and runs the frames while it reads one command a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Execute(line);
        return 0;
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0] + "/" + words.Length)
        {
            case "tap/3": Engine.Tap(Number(words[1]), Number(words[2])); break;
            case "hold/3": Engine.Hold(Number(words[1]), Number(words[2])); break;
            case "release/1": Engine.Release(); break;
            case "key/2": Engine.Key(words[1]); break;
            case "wait/2": Engine.Run(Number(words[1])); break;
            case "screen/1": Engine.Log(Show()); break;
            default: Engine.Log("commands: tap X Y, hold X Y, release, key NAME, wait SECONDS, screen"); break;
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    // The GUI buttons drawn in the last frame with the point to tap, the GUI texts, and each object
    // with a renderer or an Animator.
    public static string Show()
    {
        List<string> lines = new List<string> { "scene " + Application.loadedLevelName };
        foreach (KeyValuePair<string, Rect> b in Engine.buttons)
            lines.Add(string.Format(CultureInfo.InvariantCulture, "button {0}: tap {1:0} {2:0}",
                b.Key, b.Value.x + b.Value.width / 2, UnityEngine.Screen.height - b.Value.y - b.Value.height / 2));
        foreach (GameObject o in Engine.objects)
        {
            if (!o.active) continue;
            GUIText text = o.GetComponent<GUIText>();
            if (text != null) lines.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
            Renderer renderer = o.GetComponent<Renderer>();
            Animator animator = o.GetComponent<Animator>();
            if (renderer == null && animator == null) continue;
            string shown = o.name + " at " + o.transform.position;
            if (renderer != null) shown += renderer.enabled ? " shown" : " hidden";
            if (o.collider != null) shown += o.collider.enabled ? ", collider on" : ", collider off";
            if (animator != null)
                foreach (KeyValuePair<string, object> p in animator.parameters) shown += ", " + p.Key + "=" + p.Value;
            lines.Add(shown);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
