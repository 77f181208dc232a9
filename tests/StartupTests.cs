/*
 * The AutoLogin startup step: offer-wall points into lightning, then the Menu.
 */
using UnityEngine;
using Xunit;

public class StartupTests : GameTest {
    public StartupTests() {
        Ready();
        Player.Load();
    }

    [Fact]
    public void WaitingPointsBecomeLightningAndMenuLoads() {
        Tapjoy.points = 25;
        Engine.Load("AutoLogin");
        Engine.Frames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal((25, 0, 0), (Player.lightning, Tapjoy.points, SaveData.tapPoints));
    }

    [Fact]
    public void AnOfflineServiceSavesAndConvertsNothingAndMenuLoads() {
        Tapjoy.points = 25;
        Tapjoy.offline = true;
        SaveData.tapPoints = 3;
        Engine.Load("AutoLogin");
        Engine.Frames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal((0, 25, 3), (Player.lightning, Tapjoy.points, SaveData.tapPoints));
    }

    [Fact]
    public void WithNoReplyMenuLoadsAfterFifteenSeconds() {
        Tapjoy.silent = true;
        Engine.Load("AutoLogin");
        Seconds(14.9f);
        Assert.Equal("AutoLogin", Application.loadedLevelName);
        Seconds(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
