/*
 * Sets up every scene test: the constructor clears saved prefs, resets the GameManager singleton's
 * energy, gun, level and flags, and restores time scale, audio, platform and quit state. Tests
 * then load scenes by index, run text commands through Host and find objects by name. These are
 * process-wide statics, so parallel test runs are disabled for the assembly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared set-up: each test starts from a fresh install and drives the host's scenes.</summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        var game = GameManager.Instance;
        (game.Energy, game.Gun, game.currentLevel, game.ratecount) = (3, 1, 1, 0);
        (game.gameoverStatus, game.Reward, game.IsFirstTime) = (false, false, false);
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Application.platform = RuntimePlatform.Android;
        Application.hasQuit = false;
        // Later console writes go to this test's own writer, so Printed holds only what was
        // written after this constructor ran.
        Console.SetOut(output);
    }

    /// <summary>What the game printed so far (ads, store, URLs, refusals).</summary>
    protected string Printed => output.ToString();

    protected static void Load(int scene) => Host.Load(scene);

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Run(command);
    }

    protected static GameObject Obj(string name) => PlayerLoop.objects.Find(o => o.name == name);
    protected static bool Shown(string name) => Obj(name).activeInHierarchy;
    protected static string Text(string name) => Obj(name).GetComponent<UnityEngine.UI.Text>().text;
}
