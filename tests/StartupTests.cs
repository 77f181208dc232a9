/*
 * The AutoLogin startup step: offer-wall points into lightning, then the Menu.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a ready engine and a loaded player before AutoLogin runs. AutoLogin turns waiting
/// offer-wall points into lightning and then loads the Menu. If no reply comes, it falls back to
/// the Menu after a delay.
/// </summary>
public class StartupTests : GameTest {
    public StartupTests() {
        Ready();
        Player.Load();
    }

    /// <summary>
    /// Online, 25 points become 25 lightning and both point counts reset to 0. Offline, the points
    /// stay at 25, tapPoints stays at 3, and no lightning is added.
    /// </summary>
    [Theory]
    [InlineData(false, 25, 0, 0)]
    [InlineData(true, 0, 25, 3)]
    public void WaitingPointsBecomeLightningUnlessTheServiceIsOfflineAndMenuLoads(bool offline, int lightning, int left, int saved) {
        Tapjoy.points = 25;
        Tapjoy.offline = offline;
        SaveData.tapPoints = 3;
        Engine.Load("AutoLogin");
        Engine.Frames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal((lightning, left, saved), (Player.lightning, Tapjoy.points, SaveData.tapPoints));
    }

    [Fact]
    public void WithNoReplyMenuLoadsAfterFifteenSecondsAndALateReplyLoadsNothing() {
        Tapjoy.silent = true;
        Engine.Load("AutoLogin");
        Seconds(14.9f);
        Assert.Equal("AutoLogin", Application.loadedLevelName);
        Seconds(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
        // After the fallback, a reply that arrives late must not load another level over Lobby.
        Engine.Load("Lobby");
        Tapjoy.pending(25);
        Engine.Frames(2);
        Assert.Equal("Lobby", Application.loadedLevelName);
    }
}
