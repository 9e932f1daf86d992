using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuWithMusic()
    {
        Game.Start();
        Assert.Equal("GameScreen", Engine.CurrentScene);
        Assert.True(Game.Shown("Interface/BgPanel"));
        Assert.True(Game.Shown("Interface/TopBarPanel"));
        Assert.True(Game.Shown("Interface/MainMenuPanel"));
        Assert.True(Game.Find("StartUp").GetComponentsInChildren<AudioSource>()[0].isPlaying);
    }
}
