/*
 * Tests the level select scene (1) and gun select scene (2): level unlocking from the saved
 * "trackcounter", moves between scenes, energy spent on play, badge thresholds saved under key
 * "1", the spin and scale animations, and PlayerPrefsX bool defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectTests : Play
{
    [Fact]
    public void LevelSelect_OpensUnlockedLevelsOnly()
    {
        PlayerPrefs.SetInt("trackcounter", 3);
        Load(1);
        Assert.Contains("Ads.ShowSequence 1", Printed);
        // With trackcounter 3, buttons 1 to 3 are enabled with hidden locks, and buttons 4 to 6
        // are disabled with their Lock child shown.
        for (int level = 1; level <= 6; level++)
        {
            Assert.Equal(level <= 3, Obj("LevelBtn" + level).GetComponent<Button>().enabled);
            Assert.Equal(level > 3, Obj("LevelBtn" + level).transform.FindChild("Lock").gameObject.activeSelf);
        }
        Do("ChangeText 3");
        Assert.Equal(3, GameManager.Instance.currentLevel);
        Assert.StartsWith("Great!", Text("ScrollText"));
        // TrackBtnUp goes forward to scene 2, while BackButton and the escape key both return to
        // scene 0.
        Do("TrackBtnUp");
        Assert.Equal(2, Application.loadedLevel);
        Load(1);
        Do("BackButton");
        Assert.Equal(0, Application.loadedLevel);
        Load(1);
        Do("key escape");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void GunSelect_BrowsesGunsAndPlayTakesOneEnergy()
    {
        GameManager.Instance.Energy = 2;
        Load(2);
        Assert.True(Shown("Energy2"));
        Assert.False(Shown("Energy3"));
        Assert.False(Shown("PrevBtn"));
        Do("Next");
        Assert.True(Shown("Gun2"));
        Assert.False(Shown("Play"));
        Assert.Equal("Collect 3 Badges by successful completion of missions to unlock this gun!", Text("DialogText"));
        // Playing the first gun stores Gun as 0, although its object is named Gun1, lowers Energy
        // from 2 to 1 and loads scene 3.
        Do("Previous", "PlayBtn");
        Assert.Equal(0, GameManager.Instance.Gun);
        Assert.Equal(1, GameManager.Instance.Energy);
        Assert.Equal(3, Application.loadedLevel);
        Load(2);
        Do("WatchVideo", "BackBtn");
        Assert.Contains("Ads.ShowSequence 4", Printed);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void GunLocks_OpenAtThreeAndSixBadges()
    {
        // Three badges unlock the second gun and five still lock the third. Six unlock it, and
        // NextBtn hides because it is the last gun.
        PlayerPrefs.SetInt("1", 3);
        Load(2);
        Do("Next");
        Assert.True(Shown("Play"));
        PlayerPrefs.SetInt("1", 5);
        Load(2);
        Do("Next", "Next");
        Assert.False(Shown("Play"));
        Assert.Equal("Collect 6 Badges by successful completion of missions to unlock this gun!", Text("DialogText"));
        PlayerPrefs.SetInt("1", 6);
        Load(2);
        Do("Next", "Next");
        Assert.True(Shown("Play"));
        Assert.False(Shown("Dialog"));
        Assert.False(Shown("NextBtn"));
    }

    [Fact]
    public void Rotate_SpinsAndZoomPulsesBackAndForth()
    {
        Load(2);
        var gun = Obj("Gun1");
        float start = gun.transform.eulerAngles.y;
        // A 15 degree turn in 0.2 seconds is 75 degrees per second.
        Do("wait 0.2");
        Assert.Equal(start + 15f, gun.transform.eulerAngles.y);
        // After each one-second wait, scale y should be near 3 and then back near 1, to one
        // decimal place.
        GameManager.Instance.ZoomInOutModifier(gun, 1f, 2f, 3f, 2f);
        Do("wait 1");
        Assert.Equal(3f, gun.transform.localScale.y, 1);
        Do("wait 1");
        Assert.Equal(1f, gun.transform.localScale.y, 1);
    }

    [Fact]
    public void GetBool_FallsBackToItsDefaultOnlyWhenTheKeyIsMissing()
    {
        // An unstored key yields the given default, or false when none is passed. Once a value is
        // stored, it beats a true default.
        Assert.True(PlayerPrefsX.GetBool("flag", true));
        Assert.False(PlayerPrefsX.GetBool("flag"));
        PlayerPrefsX.SetBool("flag", false);
        Assert.False(PlayerPrefsX.GetBool("flag", true));
        PlayerPrefsX.SetBool("flag", true);
        Assert.True(PlayerPrefsX.GetBool("flag"));
    }
}
