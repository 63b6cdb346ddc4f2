using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void GameComesUpAndRunsFrames()
    {
        Game game = StartGame();

        Assert.True(Game.Ready);
        Assert.Same(game, Game.I);
        Assert.NotNull(Game.I.GetComponent<NetworkCode.PlatformManager>());
        Assert.NotNull(StaticInput.I);
        Assert.NotNull(CameraZoomer.I);
        Assert.True(Game.I.PlayerProfileData.saveSystem.ExistsFile());
        float playTime = Game.I.playTimeHandler.ProfilePlayTime;

        Host.RunFrame();

        // Play time grows by one frame's delta, compared to 4 decimal places.
        Assert.Equal(playTime + Time.deltaTime, Game.I.playTimeHandler.ProfilePlayTime, 4);
    }
}
