/*
 * Sign-in, the leaderboard rank and sharing, against the platform and share-sheet stand-ins.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using M = MenuMonoBehaviour;

public class SocialTests : GameTest {
    static void SignIn(bool allowed) {
        Social.refuseSignIn = !allowed;
        Social.localUser.Authenticate(_ => { });
    }

    [Fact]
    public void RankingSignsInAndOpensTheLeaderboardOrAsksToSignIn() {
        Menu();
        SignIn(false);
        Click("Menu/Ranking");
        Assert.Equal("Please sign in to Google Play.", Text("OverlayLayer/MessageOverlay"));
        Social.refuseSignIn = false;
        // No explicit SignIn happens here: the click authenticates, which the next assert
        // confirms.
        Assert.Contains("leaderboard UI opened", Output(() => Click("Menu/Ranking")));
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void PresentAchievementsSignsInAndOpensTheAchievementsOrAsksToSignIn() {
        Menu();
        SignIn(false);
        M.PresentAchievements();
        Assert.Equal("Please sign in to Google Play.", Text("OverlayLayer/MessageOverlay"));
        Social.refuseSignIn = false;
        Assert.Contains("achievements UI opened", Output(M.PresentAchievements));
    }

    [Fact]
    public void HighScoreTitleLoadsTheRankOnSignInAndWhenReloaded() {
        SignIn(false);
        Menu();
        Assert.Equal("HIGH SCORE", Text("HighScoreTitle"));
        SignIn(true);
        Engine.Frame();
        // Reporting a score alone leaves the title unchanged. Only setting needsReload fetches the
        // rank, and the flag is cleared afterwards.
        Social.ReportScore(1500, "high_score", _ => { });
        Engine.Frame();
        Assert.Equal("HIGH SCORE", Text("HighScoreTitle"));
        HighScoreTitle.needsReload = true;
        Engine.Frame();
        Assert.Equal("HIGH SCORE (#1)", Text("HighScoreTitle"));
        Assert.False(HighScoreTitle.needsReload);
        // Signing out drops the rank on the next frame without needsReload.
        SignIn(false);
        Engine.Frame();
        Assert.Equal("HIGH SCORE", Text("HighScoreTitle"));
    }

    [Fact]
    public void ShareCapturesTheScreenThenSharesItOnALaterFrameAndLogsThePlay() {
        Menu();
        // Two clicks in one frame print nothing yet. Over the next three frames exactly one share
        // appears, so the second click adds none.
        Assert.DoesNotContain("share: ", Output(() => { Click("Menu/Share"); Click("Menu/Share"); }));
        string shared = Output(() => Engine.Frames(3));
        Assert.Single(Regex.Matches(shared, "share: "));
        Assert.Contains("share: Let's @playMUJO with me! #mujo http://appstore.com/mujo " + Path.Combine(Application.persistentDataPath, "share_ss.png"), shared);
        Until(() => GameServerProcess.Log().Contains("player status \"share/Let's @playMUJO with me! #mujo\""));
        Until(() => Player.lightning == 3);
    }
}
