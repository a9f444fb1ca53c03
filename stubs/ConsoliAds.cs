// Stand-in for the ConsoliAds ad service: each call prints one line and no ad is shown. Sequence 4 is
// the rewarded video, reported watched to the end through onRewardedVideoCompleted.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoCompleted;

    public string supportEmail = "support@example.com";
    public string productName = "Sample Game";
    public string bundleVersion = "1.0";
    public string platform = "Android";

    public void ShowSequence(int sequence)
    {
        Console.WriteLine("Ads.ShowSequence " + sequence);
        if (sequence == 4)
            onRewardedVideoCompleted?.Invoke();
    }

    public void ShowBanner() => Console.WriteLine("Ads.ShowBanner");
    public void HideBanner() => Console.WriteLine("Ads.HideBanner");
    public string MoreFunURL() => "https://example.com/more-fun";
    public string RateUsURL() => "https://example.com/rate-us";
    public void LogEvent(string name, string screen, string action, int value) =>
        Console.WriteLine($"Ads.LogEvent {name} {screen} {action} {value}");
}
