using Xunit;

public class MissionTests : Play
{
    [Fact]
    public void Countdown_EndsTheMissionOnTheTickAfterZero()
    {
        GameManager.Instance.currentLevel = 4;
        Load(3);
        Assert.Equal("00:20", Text("Timer"));
        Do("wait 22.5");
        Assert.Equal("00:00", Text("Timer"));
        Assert.False(Shown("GameoverDialog"));
        Do("wait 1");
        Assert.True(Shown("GameoverDialog"));
        Assert.True(Obj("LevelFail").GetComponent<UnityEngine.AudioSource>().isPlaying);
    }
}
