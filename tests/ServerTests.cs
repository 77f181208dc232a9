/*
 * The server connection against the game-server stand-in, and the handlers that turn its answers
 * into callbacks and messages.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Boo.Lang;
using UnityEngine;
using Xunit;
using M = MenuMonoBehaviour;
using Status = ServerConnection.StatusCode;

/// <summary>
/// Checks how ServerConnection and MenuMonoBehaviour's API handlers react to each status a
/// master-data request can end with, and what message or callback follows. Master() is the common
/// path: it asks for the master data and blocks in Until until the callback stores a status.
/// Setting SaveData.server_name_index to 1 moves requests off the local server on 8931. The tests
/// pair it with port 8932: nothing listening there, silent listeners, or a stricter server process.
/// Each of these is stopped in finally so the port is free again for later tests.
/// </summary>
public class ServerTests : GameTest {
    /// <summary>
    /// The nullable status lets Until tell "no answer yet" from any real status, since the callback
    /// runs on a later frame; reading Value before it fires would throw.
    /// </summary>
    static Status Master() {
        Status? status = null;
        ServerConnection.instance.GetMaster(s => status = s);
        Until(() => status != null);
        return status.Value;
    }

    [Fact]
    public void LobbyLoadsMasterAndTextsThenShowsAPlatePerUserWithServerAndVersion() {
        // Clearing the cached master data and texts makes Lobby load both itself rather than reuse
        // what an earlier test left.
        GameEnv.master = null;
        I18N.texts = new Hash();
        Lobby();
        Assert.Equal(3, GameEnv.masterStages.Count);
        Assert.Equal("Zeus", I18N.Text("zeus"));
        Assert.Equal(3, Children("BaconRoot/UnitScroller/Scroller Base", "BaconTexture"));
        Assert.Superset(new HashSet<string> { "Alice", "Bob", "Carol", "Server: local http://localhost:8931/", "Build Version: 100" }, new HashSet<string>(BaconTexts()));
    }

    [Fact]
    public void PlayLogPostsTheStatusAddsTheRewardAndMenuLogsPlayOnResumeUnlessAPurchaseIsPending() {
        Menu();
        // The server log persists across tests, so existing posts are counted first; the wait at
        // the end expects exactly two more.
        int posts = Regex.Matches(GameServerProcess.Log(), "player status \"play\"").Count;
        M.SendPlayLog("play");
        Until(() => Player.lightning == 1);
        InAppPurchase purchase = Get<InAppPurchase>("InAppPurchase");
        // While a purchase transaction is pending, resuming posts nothing. The resume at 47 posts
        // the second "play" status, and the reward from it brings lightning to 2.
        purchase.hasTransaction = true;
        Engine.Pause(false);
        purchase.hasTransaction = false;
        Engine.Pause(true);
        Engine.Pause(false);
        Until(() => Regex.Matches(GameServerProcess.Log(), "player status \"play\" from " + SystemInfo.deviceUniqueIdentifier + ": {.*\"stage\":0").Count == posts + 2);
        Until(() => Player.lightning == 2);
    }

    [Fact]
    public void WithNoServerRequestsAnswerWwwErrorAndTheDefaultHandlerShowsTheNetworkMessage() {
        Menu();
        SaveData.server_name_index = 1;
        Status status = Master();
        Assert.Equal(Status.WwwError, status);
        M.APIDefaultErrorHandler(status);
        Assert.Equal("Something happned during connecting network. Please check network status.", Text("OverlayLayer/MessageOverlay"));
    }

    [Fact]
    public void ASilentServerAnswersTimeOutAndTheMessageRunsTheCallbackOnClose() {
        Menu();
        // Listening on both the IPv4 and IPv6 loopback accepts the connection whichever address
        // localhost resolves to, without ever answering. The request then ends in TimeOut rather
        // than WwwError.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 8932), silent6 = new TcpListener(IPAddress.IPv6Loopback, 8932);
        silent.Start();
        silent6.Start();
        try {
            SaveData.server_name_index = 1;
            // A 0.3-second timeout keeps the wait short.
            ServerConnection.timeout = 0.3f;
            Status status = Master();
            Assert.Equal(Status.TimeOut, status);
            bool called = false;
            M.APIDefaultErrorHandler(status, () => called = true);
            Assert.Equal("Network connection timed out. Please retry.", Text("OverlayLayer/MessageOverlay"));
            Click("OverlayLayer/MessageOverlay");
            Assert.True(called);
        } finally {
            silent.Stop();
            silent6.Stop();
        }
    }

    [Fact]
    public void AnOutdatedBuildGetsApiVersionErrorAndTheUpdateMessageOpensTheStore() {
        Menu();
        // The server demands one build above App.buildVersion, so this client is outdated.
        Process strict = GameServerProcess.Start(8932, App.buildVersion + 1);
        try {
            SaveData.server_name_index = 1;
            Status status = Master();
            Assert.Equal(Status.ApiVersionError, status);
            bool called = false;
            M.APIDefaultErrorHandler(status, () => called = true);
            Assert.Equal("New version available. Please download from AppStore.", Text("OverlayLayer/MessageOverlay"));
            // Clicking the message prints an OpenURL line, which Output captures.
            Assert.Contains("OpenURL: http://appstore.com/mujo", Output(() => Click("OverlayLayer/MessageOverlay")));
            Assert.True(called);
        } finally {
            strict.Kill();
            strict.WaitForExit();
        }
    }

    [Fact]
    public void ApiHandlerRunsTheCompletionOnOkAndTheErrorHandlerOrTheDefaultMessageOtherwise() {
        Menu();
        List<string> calls = new List<string>();
        ServerConnection.CompleteHandler handler = M.APIHandler(() => calls.Add("ok"), s => calls.Add(s.ToString()));
        handler(Status.Ok);
        handler(Status.TimeOut);
        Assert.Equal(new[] { "ok", "TimeOut" }, calls);
        // With a null error handler, the default message is shown instead; neither callback runs,
        // so calls stays at two.
        M.APIHandler(() => calls.Add("ok"), null)(Status.SessionIdError);
        Assert.Equal("You can't login on multiple device at once.", Text("OverlayLayer/MessageOverlay"));
        Assert.Equal(2, calls.Count);
    }

    [Fact]
    public void ApiHandlerWithOverlayCellHighlightsThenClosesOrReloadsOnOkAndEndsTheHighlightOnError() {
        Menu();
        OverlayBase overlay = M.PresentOverlay<ExtraOverlay>();
        OverlayCell cell = Scenes.Add(overlay.gameObject, "Cell", typeof(UISprite), typeof(OverlayCell)).GetComponent<OverlayCell>();
        bool done = false;
        // The cell is highlighted as soon as the handler is built, before any status arrives.
        ServerConnection.CompleteHandler handler = M.APIHandlerWithOverlayCellAndReload(overlay, cell, () => done = true, null);
        Assert.True(cell.highlighted);
        handler(Status.Ok);
        // Closing or reloading the overlay happens on the next frame. The reload variant leaves
        // one ExtraOverlay, while the plain one at 132 leaves none.
        Engine.Frame();
        Assert.True(done);
        Assert.Equal(1, Children("OverlayLayer", "ExtraOverlay"));
        Status? error = null;
        M.APIHandlerWithOverlayCell(overlay, cell, null, s => error = s)(Status.WwwError);
        Assert.Equal(Status.WwwError, error);
        Assert.False(cell.highlighted);
        M.APIHandlerWithOverlayCell(overlay, cell, null, null)(Status.Ok);
        Engine.Frame();
        Assert.Equal(0, Children("OverlayLayer", "ExtraOverlay"));
    }
}
