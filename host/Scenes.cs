// Builds the game's four scenes in code, as the scripts expect them (see shared/JOBS.md); the engine
// stand-in calls Build through Application.sceneBuilder on every LoadLevel.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in creation order; the player loop starts behaviours in that same
/// order.
/// </summary>
public static class Scenes
{
    /// <summary>The mission's target and trigger, which the host's hit and touch reach.</summary>
    public static EnemyHit Target;
    public static LevelComplete Trigger;

    public static void Build(int n)
    {
        switch (n)
        {
            case 0: MainMenu(); break;
            case 1: LevelSelect(); break;
            case 2: GunSelect(); break;
            // Any number other than 0 to 2, including negatives, builds the mission.
            default: Mission(); break;
        }
    }

    /// <summary>
    /// The GameObject constructor registers the object in the scene; a null parent leaves it at the
    /// root.
    /// </summary>
    static GameObject Obj(string name, bool shown = true, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.SetActive(shown);
        o.transform.parent = parent?.transform;
        return o;
    }

    static T Add<T>(string name, bool shown = true, GameObject parent = null) where T : Component, new() =>
        Obj(name, shown, parent).AddComponent<T>();

    /// <summary>
    /// Names count from 1: Row("Gun", 3) gives Gun1, Gun2 and Gun3.
    /// </summary>
    static GameObject[] Row(string name, int count, bool shown = true) =>
        Enumerable.Range(1, count).Select(i => Obj(name + i, shown)).ToArray();

    static void MainMenu()
    {
        // Added first, so its Start runs before the menu's in the first frame.
        Add<LockInApps>("LockInApps");
        var menu = Add<MainMenuScript>("MainMenu");
        menu.helpScreen = Obj("HelpScreen", false);
        menu.ExitDialog = Obj("ExitDialog", false);
        menu.RateUs = Obj("RateUs", false);
        Obj("NewUpdate");
    }

    static void LevelSelect()
    {
        var select = Add<SelectionScript>("LevelSelect");
        select.ScrollText = Add<Text>("ScrollText");
        select.Next = Obj("Next", false);
        // Six level buttons, each with a shown child named Lock.
        for (int i = 1; i <= 6; i++)
        {
            var button = Add<Button>("LevelBtn" + i);
            Obj("Lock", true, button.gameObject);
            select.selectionButtons.Add(button);
        }
    }

    static void GunSelect()
    {
        var guns = Add<GunSelection>("GunSelect");
        guns.Gun = Row("Gun", 3, false);
        // All three guns start hidden except the first.
        guns.Gun[0].SetActive(true);
        foreach (var gun in guns.Gun) gun.AddComponent<Rotate>();
        guns.PrevBtn = Obj("PrevBtn");
        guns.NextBtn = Obj("NextBtn");
        guns.Play = Obj("Play");
        guns.EnergyBar = Row("Energy", 3);
        guns.WatchVideoDialog = Obj("WatchVideoDialog", false);
        guns.Dialog = Obj("Dialog", false);
        // As a child of Dialog, the text is hidden in the hierarchy until the dialog is shown.
        guns.DialogText = Add<Text>("DialogText", true, guns.Dialog);
        guns.Loading = Obj("Loading", false);
    }

    static void Mission()
    {
        var game = Add<GamePlayScript>("Mission");
        game.timerText = Add<Text>("Timer");
        game.Badge = Add<Text>("Badge");
        game.M24 = Add<MeshRenderer>("M24");
        // One texture per gun; the gun number indexes this array.
        game.GunsTexture = new[] { new Texture(), new Texture(), new Texture() };
        game.HelpScreen = Obj("HelpScreen", false);
        game.PauseScreen = Obj("PauseScreen", false);
        game.GameoverDialog = Obj("GameoverDialog", false);
        game.WatchVideoDialog = Obj("WatchVideoDialog", false);
        // Level1 to Level6 start hidden and are assigned in order.
        var levels = Row("Level", 6, false);
        (game.Level1, game.Level2, game.Level3, game.Level4, game.Level5, game.Level6) = (levels[0], levels[1], levels[2], levels[3], levels[4], levels[5]);
        game.Player = Add<FPSController>("Player").gameObject;
        game.Guns = Add<Gun>("Guns").gameObject;
        game.EnergyBar = Row("Energy", 3);
        game.BGsound = Add<AudioSource>("BGsound");
        // Playing from the start, so a game over can be seen to stop it.
        game.BGsound.Play();
        game.LevelFail = Add<AudioSource>("LevelFail");

        var target = Obj("Target");
        target.tag = "AnimTag";
        target.AddComponent<Animator>();
        target.AddComponent<CharacterMovement>();
        // Kept static so the host's hit command reaches this scene's EnemyHit.
        var hit = Target = target.AddComponent<EnemyHit>();
        hit.GunDialog1 = Obj("GunDialog1", false);
        hit.GunDialog2 = Obj("GunDialog2", false);
        hit.LevelwinDialog = Obj("LevelwinDialog", false);
        // A child of the win dialog, so it counts as shown only while the dialog is.
        hit.NextBtn = Obj("NextBtn", true, hit.LevelwinDialog);
        hit.LevelWin = Add<AudioSource>("LevelWin");
        var blood = Obj("Blood");
        PlayerLoop.objects.Remove(blood); // a prefab: only its copies are in the scene
        hit.Blood = blood.transform;

        // The trigger's dialogs slide in from above the screen; Next is the win dialog's own button.
        var trigger = Trigger = Add<LevelComplete>("LevelComplete");
        trigger.Bus = Add<Rigidbody>("Bus");
        trigger.Gameoverdialog = Obj("GameoverSlide");
        trigger.windialog = Obj("WinSlide");
        // Both slides start 10 above their resting place (0, 0, 6).
        trigger.Gameoverdialog.transform.localPosition = trigger.windialog.transform.localPosition = new Vector3(0, 10, 6);
        // The trigger and the hit share one Next button.
        trigger.NextBtn = hit.NextBtn;
        trigger.student1 = new[] { Add<Animation>("student1") };
        // The student's walk ends at this line's x and z.
        Obj("line").transform.localPosition = new Vector3(-90, 0, 215);
    }
}
