/*
 * Drives the main menu through host commands and checks what it prints and stores. It covers the
 * remove-ads purchase and restore, first-launch defaults, ads and dialogs, the rate prompt's
 * schedule, and the link buttons.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void RemoveAds_OnlyAPurchaseThatGoesThroughRemovesThem()
    {
        Load(0);
        Do("RemoveAdsUp");
        // With the store answering unpaid, the press prints unpaid and the unlock flag stays
        // false.
        Assert.Contains("unpaid", Printed);
        Assert.False(PlayerPrefsX.GetBool("sms_unlock_remove_ads"));

        SoomlaStore.PaymentsGoThrough = true;
        // The store flag is static, so finally resets it and later tests see an unpaid store
        // again.
        try { Do("RemoveAdsUp"); }
        finally { SoomlaStore.PaymentsGoThrough = false; }
        Assert.True(PlayerPrefsX.GetBool("sms_unlock_remove_ads"));
        // After a paid purchase, hiding the banner is the last line printed.
        Assert.EndsWith("Ads.HideBanner", Printed.TrimEnd());

        PlayerPrefsX.SetBool("sms_unlock_remove_ads", false);
        // The stub store remembers the item as owned, so the restore replays its purchase event
        // and sets the cleared flag again.
        Do("RaceBtnUp", "BackButton", "RestoreBtnUp");
        Assert.True(PlayerPrefsX.GetBool("sms_unlock_remove_ads"));
        int before = Printed.Length;
        // With ads removed, starting a race prints no ad sequence.
        Do("RaceBtnUp");
        Assert.DoesNotContain("Ads.ShowSequence", Printed.Substring(before));
    }
}

public class MainMenuTests : Play
{
    [Fact]
    public void FirstLaunch_SeedsDefaultsOnce()
    {
        Load(0);
        Assert.Equal(1, PlayerPrefs.GetInt("trackcounter"));
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        // A default of true is passed, so false here proves the key was written as false.
        Assert.False(PlayerPrefsX.GetBool("sms_unlock_remove_ads", true));
        PlayerPrefs.SetInt("trackcounter", 4);
        PlayerPrefs.SetInt("1", 5);
        // The second load keeps the changed values, so the defaults are seeded only once.
        Load(0);
        Assert.Equal(4, PlayerPrefs.GetInt("trackcounter"));
        Assert.Equal(5, PlayerPrefs.GetInt("1"));
    }

    [Fact]
    public void Menu_ShowsAdsAndIgnoresButtonsWhileADialogIsOpen()
    {
        Load(0);
        Assert.Contains("Ads.ShowSequence 0", Printed);
        Assert.Contains("Ads.ShowBanner", Printed);
        // The race press is ignored while the help screen is open; the scene-0 check below proves
        // it.
        Do("HelpBtnUp", "RaceBtnUp");
        Assert.True(Shown("HelpScreen"));
        // Escape with no help screen open brings up the exit dialog, and the race press is ignored
        // again.
        Do("HideHelpScreen", "key escape", "RaceBtnUp");
        Assert.False(Shown("HelpScreen"));
        Assert.True(Shown("ExitDialog"));
        Assert.Equal(0, Application.loadedLevel);
        Do("NoButtonUp");
        Assert.False(Shown("ExitDialog"));
        Do("YesButtonUp");
        Assert.True(Application.hasQuit);
        Do("RaceBtnUp");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void RatePrompt_SkipsTheFirstVisitThenShowsUntilRatedThenEverySeventhVisit()
    {
        Load(0);
        Assert.False(Shown("RateUs"));
        Load(0);
        Assert.True(Shown("RateUs"));
        Do("RateUsBtnDG");
        // Once rated on visit 2, the prompt stays hidden on visits 3 to 7 and returns on visit 8.
        for (int visit = 3; visit <= 8; visit++)
        {
            Load(0);
            Assert.Equal(visit == 8, Shown("RateUs"));
        }
    }

    [Fact]
    public void Links_OpenTheirUrlsAndSlideTheirScreensAway()
    {
        Load(0);
        Do("MoreFun", "RateUsBtn");
        Assert.Contains("OpenURL https://example.com/more-fun", Printed);
        Assert.Contains("OpenURL https://example.com/rate-us", Printed);
        Assert.True(PlayerPrefsX.GetBool("Rate_us"));
        Assert.True(PlayerPrefs.HasKey("RatingDate"));

        // Clearing the prefs shows that the email path writes RatingDate again on its own.
        PlayerPrefs.DeleteAll();
        Do("RateUsBtnDG", "SendEmail");
        Assert.True(PlayerPrefs.HasKey("RatingDate"));
        Assert.Contains("OpenURL mailto:support@example.com?subject=Feeback%3ASample%20Game%7CV1.0%7CAndroid&body=", Printed);

        Load(0);
        Assert.True(Shown("RateUs"));
        // After 0.6 s (30 frames) both slide tweens have finished and sit on their targets.
        Do("RateUsNo", "HideUpdateScreen", "wait 0.6");
        Assert.Equal(-900f, Obj("RateUs").transform.localPosition.x);
        Assert.Equal(new Vector3(-8, 0, 0), Obj("NewUpdate").transform.localPosition);
    }
}
