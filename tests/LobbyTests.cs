/*
 * The debug lobby: its user plates' touch rules and each row of its GUI menus.
 */
using System.Linq;
using System.Threading;
using Boo.Lang;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest {
    /// <summary>
    /// Children of the scroller base that carry no BaconTexture are left out, so index 0 is the
    /// first plate and not the first child.
    /// </summary>
    static BaconTexture[] Plates() { return Find("BaconRoot/UnitScroller/Scroller Base").transform.Cast<Transform>().Select(t => t.GetComponent<BaconTexture>()).Where(p => p != null).ToArray(); }
    /// <summary>
    /// A plate counts as lit when the red channel of its material is above 0.5.
    /// </summary>
    static bool[] Lit(BaconTexture[] plates) { return plates.Select(p => p.material.color.r > 0.5f).ToArray(); }

    [Fact]
    public void LobbyStaysConnectingWhileNoServerAnswers() {
        SaveData.server_name_index = 1;
        Engine.Load("Lobby");
        // Thirty frames, each followed by a sleep of 5 ms, give a reply time to arrive.
        for (int i = 0; i < 30; i++) { Engine.Frame(); Thread.Sleep(5); }
        Assert.Contains("connecting...", BaconTexts());
        Assert.Null(Find("BaconRoot"));
    }

    [Fact]
    public void APlateLightsAloneAMoveClearsItAndOnlyAReleaseWithoutMoveLogsIn() {
        Lobby();
        BaconTexture[] plates = Plates();
        Touch(true, 280, 220);
        Assert.Equal(new[] { true, false, false }, Lit(plates));
        // A move of 8 points from the touch at 220 keeps the plate lit. The touch at 229, 9 points
        // from the start, clears it, so the limit lies between the two.
        Touch(true, 280, 228);
        Assert.Equal(new[] { true, false, false }, Lit(plates));
        Touch(true, 280, 229);
        Assert.Equal(new[] { false, false, false }, Lit(plates));
        // Letting go after that move stays in the Lobby for two more frames.
        Touch(false, 280, 229);
        Engine.Frames(2);
        Assert.Equal("Lobby", Application.loadedLevelName);
        // At y 268, 48 points below the first plate, the second plate lights.
        Touch(true, 280, 268);
        Assert.Equal(new[] { false, true, false }, Lit(plates));
        // The handler is called directly with an ended touch on plate 1, which is a release
        // without any move.
        Get<Lobby>("Lobby").event_name_plate(new BaconTouch { isEnded = true }, plates[1]);
        Assert.Contains("login connecting...", BaconTexts());
        // After the login starts, a new touch on the first plate lights nothing, and by the end of
        // that frame the AutoLogin scene has loaded.
        Touch(true, 280, 220);
        Assert.Equal(new[] { false, false, false }, Lit(plates));
        Assert.Equal("AutoLogin", Application.loadedLevelName);
    }

    [Fact]
    public void TopMenuAddsLightningResetsAchievementsChangesServerAndResetsAllButTheServer() {
        Lobby();
        Gui("Add Lightning");
        // The harness clears PlayerPrefs, so a single click raises lightning from 0 to 10.
        Assert.Equal(10, SaveData.player["lightning"]);
        // The platform's record and the player's record are both seeded, so the reset is checked
        // in both places.
        Social.achievements["first_win"] = 100;
        Player.achievements["first_win"] = true;
        Gui("RESET ACHIEV.");
        Assert.Empty((Hash)SaveData.player["achievements"]);
        Assert.Empty(Social.achievements);
        Gui("CHANGE SERVER");
        Engine.Frame();
        Assert.Contains("Server: local-staging http://localhost:8932/", BaconTexts());
        Gui("RESET ALL DATA");
        // RESET ALL DATA clears lightning back to 0 but leaves the server index at 1.
        Assert.Equal((1, 0), (SaveData.server_name_index, Player.lightning));
        Gui("CHANGE SERVER");
        Assert.Equal(0, SaveData.server_name_index);
    }

    [Fact]
    public void SceneMenuReloadsGivesAllUnitsAndLoadsAutoLogin() {
        Lobby();
        Lobby first = Get<Lobby>("Lobby");
        Gui("RELOAD");
        // RELOAD builds a new Lobby component rather than keeping the old one.
        Assert.NotSame(first, Get<Lobby>("Lobby"));
        Gui("ALL UNITS");
        Assert.Equal(new[] { "ceto", "chimera", "minotaur", "zeus" }, Player.allUnits.Keys.Cast<string>().OrderBy(k => k));
        Gui("AutoLogin");
        Assert.Equal("AutoLogin", Application.loadedLevelName);
    }

    [Fact]
    public void DebugMenuStepsTheStageWrappingOverTheStageCount() {
        Lobby();
        Gui("STAGE(0)++");
        Assert.Equal((1, "Stone Golem"), (Player.stage, Player.monster.name));
        Gui("STAGE(1)--");
        // Each button label carries the current stage. Going down from 0 wraps to 2 and going up
        // from 2 wraps to 0, which makes three stages.
        Gui("STAGE(0)--");
        Assert.Equal(2, Player.stage);
        Gui("STAGE(2)++");
        Assert.Equal(0, Player.stage);
    }

    [Fact]
    public void LanguageMenusSetTheDebugLanguage() {
        Lobby();
        // "xxx" shows that even a code the game has no texts for is stored as given.
        foreach (string language in new[] { "fr", "zh-Hans", "xxx" }) {
            Gui(language);
            Assert.Equal(language, Player.currentLanguage);
        }
    }

    [Fact]
    public void UnitMenuPlacesCetoChimeraAndMinotaurAndEmptiesSlotThree() {
        Lobby();
        // Slot three is filled first, so the button with the empty label has something to clear.
        Player.PlaceUnit(3, "zeus");
        Gui("ceto");
        Gui("chimera");
        Gui("minotaur");
        // This is the second GUI row with an empty label, the one that empties slot three.
        Gui("", 1);
        Assert.Equal(new[] { "ceto", "chimera", "minotaur", null }, Player.party.Select(u => u?.name));
    }

    [Fact]
    public void PuzzleEventsArePrintedAndDrainedEachFrame() {
        Lobby();
        PuzzleEvent.Push(new Hash { { "name", "SkillMenu" } });
        PuzzleEvent.Push(new Hash { { "name", "Other" } });
        // The output of one frame is captured, and both queued events print as JSON; after that
        // the queue is empty.
        string printed = Output(Engine.Frame);
        Assert.Contains("{\"name\": \"SkillMenu\"}", printed);
        Assert.Contains("{\"name\": \"Other\"}", printed);
        Assert.Null(PuzzleEvent.Shift());
    }
}
