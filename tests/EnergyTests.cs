/*
 * Checks the energy rules through host commands. A rewarded video watched at the gun select
 * refills energy to two for the mission. A mission started with no energy slows time to 0.01
 * behind the video dialog until the video is watched.
 */
using UnityEngine;
using Xunit;

public class EnergyTests : Play
{
    [Fact]
    public void VideoWatchedAtTheGunSelect_RefillsEnergyInTheMission()
    {
        GameManager.Instance.Energy = 0;
        Load(2);
        Do("WatchVideo", "PlayBtn");
        Assert.Equal(2, GameManager.Instance.Energy);
        Assert.True(Shown("Energy2"));
        Assert.False(Shown("Energy3"));
        Assert.False(GameManager.Instance.Reward);
    }

    [Theory]
    [InlineData(1, "01:29")]
    [InlineData(4, "00:34")]
    public void NoEnergy_SlowsTimeBehindTheDialogAndGivesBonusTime(int level, string afterFirstTick)
    {
        (GameManager.Instance.Energy, GameManager.Instance.currentLevel) = (0, level);
        Load(3);
        Assert.True(Shown("WatchVideoDialog"));
        Assert.Equal(0.01f, Time.timeScale);
        Do("WatchVideo");
        Assert.False(Shown("WatchVideoDialog"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, GameManager.Instance.Energy);
        // The timer reads 01:29 after the first tick on level 1, which normally starts at 01:00.
        // It reads 00:34 on level 4, which normally starts at 00:20.
        Do("wait 3.5");
        Assert.Equal(afterFirstTick, Text("Timer"));
    }
}
