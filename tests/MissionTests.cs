/*
 * Plays the mission scene (scene 3) through host commands and checks the result. It covers the
 * chosen gun and level applied at Start, the countdown and game over, the mission buttons, first
 * fire, hits and wins, level unlocking, badges, removed ads and the trigger's scripted flows.
 * GameManager is a static singleton whose fields tests set before Mission loads the scene.
 */
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
    /// <summary>
    /// Sets the level before loading, because the load runs a frame so that Start has already read
    /// it; returns the Target object.
    /// </summary>
    static GameObject Mission(int level)
    {
        GameManager.Instance.currentLevel = level;
        Load(3);
        return Obj("Target");
    }

    [Fact]
    public void Start_AppliesTheChosenGunAndLevel()
    {
        (GameManager.Instance.Gun, GameManager.Instance.Energy) = (2, 1);
        PlayerPrefs.SetInt("1", 4);
        // Gun 2 gives fire rate 0.8, zoom 2 and texture 2. Level 6 starts at 00:15, and the badge
        // pref of 4 is shown. Energy 1 shows only the first energy bar.
        Mission(6);
        var gun = Obj("Guns").GetComponent<Gun>();
        Assert.Equal(0.8f, gun.FireRate);
        Assert.Equal(2f, gun.ZoomFOVLists[3]);
        Assert.Equal(0f, Obj("Player").GetComponent<FPSController>().noiseX);
        Assert.Same(Obj("Mission").GetComponent<GamePlayScript>().GunsTexture[2], Obj("M24").GetComponent<MeshRenderer>().material.mainTexture);
        Assert.True(Shown("Level6"));
        Assert.False(Shown("Level1"));
        Assert.Equal("00:15", Text("Timer"));
        Assert.Equal("4", Text("Badge"));
        Assert.True(Shown("Energy1"));
        Assert.False(Shown("Energy2"));
    }

    [Fact]
    public void Countdown_EndsTheMissionOnTheTickAfterZero()
    {
        Mission(4);
        Assert.Equal("00:20", Text("Timer"));
        // Level 4's 20 s countdown reads 00:00 after 22.5 s but ends the mission only on the next
        // tick, within one more second.
        Do("wait 22.5");
        Assert.Equal("00:00", Text("Timer"));
        Assert.False(Shown("GameoverDialog"));
        Do("wait 1");
        Assert.True(Shown("GameoverDialog"));
        Assert.True(Obj("LevelFail").GetComponent<AudioSource>().isPlaying);
        Assert.False(Obj("BGsound").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Ads.ShowSequence 3", Printed);
        // After game over the time scale stays 1 for at least 4.3 s and is 0 by 4.6 s.
        Do("wait 4.3");
        Assert.Equal(1f, Time.timeScale);
        Do("wait 0.3");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Buttons_PauseContinueHelpReplayNextMenuAndQuit()
    {
        Mission(1);
        // While paused, five seconds pass without the timer moving from 01:00.
        Do("Paused", "wait 5");
        Assert.True(Shown("PauseScreen"));
        Assert.True(AudioListener.pause);
        Assert.Contains("Ads.ShowSequence 2", Printed);
        Assert.Equal("01:00", Text("Timer"));
        // After Continue the countdown runs again: 4 s takes 01:00 to 00:56.
        Do("Continue", "showHelpScreen", "wait 4");
        Assert.False(Shown("PauseScreen"));
        Assert.False(AudioListener.pause);
        Assert.True(Shown("HelpScreen"));
        Assert.Equal("00:56", Text("Timer"));
        Do("replayBtn");
        Assert.Equal(2, GameManager.Instance.Energy);
        Assert.Equal("01:00", Text("Timer"));
        // The first NextBtn press is refused because its button sits inside the hidden win dialog.
        // The hit shows that dialog within 2 s, so the second press loads level select.
        Do("NextBtn", "hit", "wait 2", "NextBtn");
        Assert.Equal(1, Application.loadedLevel);
        Mission(1);
        Do("mainMenuBtn");
        Assert.Equal(0, Application.loadedLevel);
        Mission(1);
        Do("GameQuit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void FirstFire_StartsTheTargetOnce()
    {
        // First fire on level 2 sets the target's move speed to 2, and only once. On level 4 it
        // speeds the animator instead and leaves move speed at 0.
        var movement = Mission(2).GetComponent<CharacterMovement>();
        Do("FirstFire");
        Assert.Equal(2f, movement.moveSpeed);
        movement.moveSpeed = 1f;
        Do("FirstFire");
        Assert.Equal(1f, movement.moveSpeed);
        var target = Mission(4);
        Do("FirstFire");
        Assert.Equal(2f, target.GetComponent<Animator>().speed);
        Assert.Equal(0f, target.GetComponent<CharacterMovement>().moveSpeed);
    }

    [Fact]
    public void Hit_KillsThenShowsTheWinDialogAndAdAndAddsABadge()
    {
        PlayerPrefs.SetInt("trackcounter", 1);
        var target = Mission(1);
        // 61.5 s leaves level 1's 60 s countdown short of its game-over tick (level 4's 20 s ends
        // between 22.5 and 23.5 s). The later game-over check therefore shows that the win stopped
        // the countdown.
        Do("wait 61.5");
        Do("hit");
        Assert.NotNull(Obj("Blood(Clone)"));
        Assert.Equal("Dead", target.GetComponent<Animator>().lastTrigger);
        Assert.False(target.GetComponent<CharacterMovement>().enabled);
        Do("wait 2");
        Assert.True(Shown("LevelwinDialog"));
        Assert.True(Shown("NextBtn"));
        Assert.True(Obj("LevelWin").GetComponent<AudioSource>().isPlaying);
        // The win ad comes one second after the win dialog.
        Assert.DoesNotContain("Ads.ShowSequence 3", Printed);
        Do("wait 1");
        Assert.Contains("Ads.ShowSequence 3", Printed);
        Assert.Equal(2, PlayerPrefs.GetInt("trackcounter"));
        Assert.Equal(2, PlayerPrefs.GetInt("1"));
        Do("wait 6");
        Assert.False(Shown("GameoverDialog"));
        Assert.Equal(1f, Time.timeScale);

        // On level 4 a hit does nothing: no blood copy and no animator trigger.
        target = Mission(4);
        Do("hit");
        Assert.Null(Obj("Blood(Clone)"));
        Assert.Null(target.GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void Unlock_OnlyAWinOnTheNewestLevelOpensTheNextUpToSix()
    {
        // The unlock is run once with each win path, a hit and a touch by an untagged collider.
        foreach (var win in new[] { "hit", "touch collider" })
        {
            // Each tuple is level played, levels unlocked and unlocks expected. Winning level 2
            // with 2 unlocked opens 3, and replaying level 1 with 3 unlocked keeps 3. Level 6
            // stays 6.
            foreach (var (level, unlocked, after) in new[] { (2, 2, 3), (1, 3, 3), (6, 6, 6) })
            {
                PlayerPrefs.SetInt("trackcounter", unlocked);
                Mission(level);
                Do(win, "wait 3.1");
                Assert.Equal(after, PlayerPrefs.GetInt("trackcounter"));
                // activeSelf reads the button's own flag, which stays meaningful while its parent
                // dialog is hidden. Only level 6 hides Next.
                Assert.Equal(level != 6, Obj("NextBtn").activeSelf);
            }
        }
    }

    [Fact]
    public void Badges_StopAtSevenWithTheGunDialogsAtFourAndSeven()
    {
        // Going from 3 badges to 4 shows the first gun dialog and from 6 to 7 the second; at 7 the
        // count stays put and no dialog shows.
        foreach (var (badges, dialog) in new[] { (3, "GunDialog1"), (6, "GunDialog2"), (7, null) })
        {
            PlayerPrefs.SetInt("1", badges);
            Mission(1);
            Do("hit", "wait 3.1");
            Assert.Equal(System.Math.Min(badges + 1, 7), PlayerPrefs.GetInt("1"));
            Assert.Equal(dialog == "GunDialog1", Shown("GunDialog1"));
            Assert.Equal(dialog == "GunDialog2", Shown("GunDialog2"));
        }
    }

    [Fact]
    public void RemovedAds_AreSkippedOnEveryScreen()
    {
        PlayerPrefsX.SetBool("isFirstTime", true);
        PlayerPrefsX.SetBool("sms_unlock_remove_ads", true);
        Load(0);
        Load(1);
        Mission(1);
        // The whole path through menu, level select, pause, game over and a win must print no ad
        // sequence and no banner.
        Do("Paused", "Continue", "GameOver", "hit", "wait 3.1");
        Assert.True(Shown("LevelwinDialog"));
        Assert.DoesNotContain("Ads.ShowSequence", Printed);
        Assert.DoesNotContain("Ads.ShowBanner", Printed);
    }

    [Fact]
    public void Trigger_RunsTheScriptedLevelFlows()
    {
        Mission(4);
        Assert.Equal(new Vector3(-72.314f, 160.16f, 480.03f), Obj("Bus").transform.localPosition);
        // Touching as the tagged man ends the mission: within 0.6 s the game-over slide drops from
        // y 10 to 0 and the trigger's object is hidden.
        Do("touch man", "wait 0.6");
        Assert.True(GameManager.Instance.gameoverStatus);
        Assert.Equal(new Vector3(0, 0, 6), Obj("GameoverSlide").transform.localPosition);
        Assert.False(Shown("LevelComplete"));

        Mission(1);
        // A collider named Level1 on level 1 makes the bus kinematic, moves it and starts the
        // student walking.
        Do("touch Level1");
        var bus = Obj("Bus");
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(new Vector3(-93.66f, 160.1f, 209.9f), bus.transform.localPosition);
        Assert.Equal("walk", Obj("student1").GetComponent<Animation>().playing);
        // After the walk, touching again places the student on the line's x and z at height 0, and
        // the win slide drops in.
        Do("wait 4.1", "touch collider", "wait 0.6");
        var line = Obj("line").transform.localPosition;
        Assert.Equal(new Vector3(line.x, 0, line.z), Obj("student1").transform.localPosition);
        Assert.Equal(new Vector3(0, 0, 6), Obj("WinSlide").transform.localPosition);
    }
}
