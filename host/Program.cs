// The start: plays the engine's part. It runs as Android, builds scene 0 and reads one command a line
// from standard input until it ends or the game quits (the commands are listed in README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Stands in for the engine's main loop: every command either runs frames itself or changes scene
/// state that the next frame sees.
/// </summary>
public static class Host
{
    /// <summary>
    /// Real seconds per frame: "wait 3.5" runs 175 frames and "wait 0.6" runs 30.
    /// </summary>
    const float FrameSeconds = 0.02f;

    public static void Main()
    {
        // Set before the first load so the scripts' Start already sees Android.
        Application.platform = RuntimePlatform.Android;
        Load(0);
        string line;
        // Input ends when ReadLine returns null; after a quit no further line is read.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Loads scene n and runs one frame, so that Start has run; each press runs one frame too.</summary>
    public static void Load(int n)
    {
        // Assigned on every load, so Load also works when Main has not run.
        Application.sceneBuilder = Scenes.Build;
        Application.LoadLevel(n);
        PlayerLoop.Frame(FrameSeconds);
    }

    public static void Run(string command)
    {
        // Repeated spaces collapse, and a blank line does nothing.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // The seconds are rounded to whole frames, and the loop stops early if the game
                // quits.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameSeconds);
                for (int i = 0; i < frames && !Application.hasQuit; i++) PlayerLoop.Frame(FrameSeconds);
                return;
            case "key":
                // Parsed ignoring case, so "key escape" holds Escape; the key is held for exactly
                // one frame.
                Input.held.Add(Enum.Parse<KeyCode>(words[1], true));
                PlayerLoop.Frame(FrameSeconds);
                Input.held.Clear();
                break;
            case "hit":
                // The coroutine runs at once to its first yield; its later steps need frames from
                // wait.
                Scenes.Target.StartCoroutine(Scenes.Target.ApplyDamage());
                break;
            case "touch":
                // Only a collider named man is tagged man; any other name, such as collider or
                // Level1, is Untagged.
                var collider = new GameObject(words[1]) { tag = words[1] == "man" ? "man" : "Untagged" }.AddComponent<Collider>();
                Scenes.Trigger.StartCoroutine(Scenes.Trigger.OnTriggerEnter(collider));
                break;
            case "show":
                Show();
                break;
            default:
                // A refused or unknown button runs no frame.
                if (Press(words)) PlayerLoop.Frame(FrameSeconds);
                break;
        }
    }

    /// <summary>Calls a public method of the scene's scripts as its button would; false if refused.</summary>
    static bool Press(string[] words)
    {
        string name = words[0];
        // At most one integer argument; a non-integer throws.
        var args = words.Length > 1 ? new object[] { int.Parse(words[1]) } : null;
        var types = args == null ? Type.EmptyTypes : new[] { typeof(int) };
        // Only the game's own scripts are searched, in the order they were added. The first one
        // with a public method of this exact name and parameter list wins.
        var (script, method) = PlayerLoop.behaviours.Where(b => b.GetType().Assembly == typeof(GameManager).Assembly)
            .Select(b => (b, b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public, types)))
            .FirstOrDefault(found => found.Item2 != null);
        if (script == null || name == "remove_ads")
        {
            Console.WriteLine($"{name}: no such button here");
            return false;
        }
        // Maps a method to the object that shows its button, so a hidden button refuses the press;
        // other methods have no button and are not refused here.
        var button = script switch
        {
            GunSelection g => name == "Previous" ? g.PrevBtn : name == "Next" ? g.NextBtn : name == "PlayBtn" ? g.Play : null,
            SelectionScript s when name == "TrackBtnUp" => s.Next,
            GamePlayScript when name == "NextBtn" => Scenes.Target.NextBtn,
            _ => null,
        };
        // activeInHierarchy also counts hidden parents, so NextBtn is refused while LevelwinDialog
        // is hidden.
        bool refused = button != null && !button.activeInHierarchy;
        if (script is SelectionScript select && name == "ChangeText")
        {
            // The argument is 1-based: "ChangeText 3" checks selectionButtons[2], and 0 or 7 is
            // refused.
            int i = (int)args[0] - 1;
            refused = i < 0 || i >= select.selectionButtons.Count || !select.selectionButtons[i].enabled || !select.selectionButtons[i].gameObject.activeInHierarchy;
        }
        if (refused)
        {
            Console.WriteLine($"{string.Join(" ", words)}: refused, the button is hidden or disabled");
            return false;
        }
        // A method that returns an IEnumerator is started as a coroutine; any other result is
        // dropped.
        if (method.Invoke(script, args) is IEnumerator routine)
            script.StartCoroutine(routine);
        return true;
    }

    static void Show()
    {
        Console.WriteLine($"scene {Application.loadedLevel}, time scale {Time.timeScale}");
        foreach (var o in PlayerLoop.objects)
        {
            var text = o.GetComponent<UnityEngine.UI.Text>();
            var sound = o.GetComponent<AudioSource>();
            // The position is printed only when it is not (0, 0, 0).
            Console.WriteLine($"  {o.name}: {(o.activeInHierarchy ? "shown" : "hidden")}"
                + (o.transform.localPosition != default ? " at " + o.transform.localPosition : "")
                + (text != null ? $" \"{text.text}\"" : "")
                + (sound != null && sound.isPlaying ? " playing" : ""));
        }
        // SortedDictionary lists the prefs by key.
        Console.WriteLine("  prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => $"{p.Key}={p.Value}")));
    }
}
