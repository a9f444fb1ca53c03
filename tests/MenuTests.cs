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
        Assert.Contains("unpaid", Printed);
        Assert.False(PlayerPrefsX.GetBool("sms_unlock_remove_ads"));

        SoomlaStore.PaymentsGoThrough = true;
        try { Do("RemoveAdsUp"); }
        finally { SoomlaStore.PaymentsGoThrough = false; }
        Assert.True(PlayerPrefsX.GetBool("sms_unlock_remove_ads"));
        Assert.EndsWith("Ads.HideBanner", Printed.TrimEnd());

        PlayerPrefsX.SetBool("sms_unlock_remove_ads", false);
        Do("RaceBtnUp", "BackButton", "RestoreBtnUp");
        Assert.True(PlayerPrefsX.GetBool("sms_unlock_remove_ads"));
        int before = Printed.Length;
        Do("RaceBtnUp");
        Assert.DoesNotContain("Ads.ShowSequence", Printed.Substring(before));
    }
}
