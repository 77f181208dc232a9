/*
 * The Menu scene's jobs and the rules they rest on, through the scene as the example builds it.
 */
using System.Linq;
using Boo.Lang;
using UnityEngine;
using Xunit;
using M = MenuMonoBehaviour;

public class MenuTests : GameTest {
    /// <summary>
    /// MonsterAt gives the local position of the picture within the Header, and the tests take y
    /// -49 as its resting height.
    /// </summary>
    static Vector3 MonsterAt() { return Find("Header/Monster").transform.localPosition; }

    [Fact]
    public void HeaderShowsStageMonsterLifeAndTurnsOnlyForAMonsterWithTurns() {
        Menu(0);
        // Stage 0 shows its name with no "Stage n :" prefix, while stage 2 below does have one.
        Assert.Equal("The Beginning of Adventure", Text("Header/StageNumber"));
        Assert.Equal("500", Text("Header/MonsterLife"));
        Assert.Equal("character_Slime_large", Get<UITexture>("Header/Monster").mainTexture.name);
        // Stage 0's monster has no turn label. Stage 2's Hydra shows its 5 turns, which matches
        // the maxTurn of 5 in the save test.
        Assert.False(Find("Header/MonsterTurn").activeSelf);
        Menu(2);
        Assert.Equal("Stage 2 : Hydra", Text("Header/StageNumber"));
        Assert.Equal("1,234,567", Text("Header/MonsterLife"));
        Assert.True(Find("Header/MonsterTurn").activeSelf);
        Assert.Equal("5", Text("Header/MonsterTurn"));
    }

    [Fact]
    public void MonsterDamageCountsLifeDownAndKnocksTheMonsterUpAndBack() {
        Menu(1);
        Header header = Get<Header>("Header");
        // damagedHp is set directly, so MonsterDamage counts toward 2,000 without a real hit.
        header.damagedHp = 2000;
        Assert.Contains("sound: e_bent", Output(header.MonsterDamage));
        // Seconds runs 60 frames a second, so 0.25 s is 15 frames; by then the picture is more
        // than 40 above rest.
        Seconds(0.25f);
        Assert.True(MonsterAt().y > -49 + 40);
        // Two seconds later the life reads 2,000, and the picture is back at -49 with no tilt.
        Seconds(2);
        Assert.Equal("2,000", Text("Header/MonsterLife"));
        Assert.Equal(-49, MonsterAt().y, 2);
        Assert.Equal(0, Find("Header/Monster").transform.localRotation.eulerAngles.z % 360, 2);
    }

    [Fact]
    public void MonsterHealCountsLifeBackAndSpawnsHealParticles() {
        Menu(1);
        Header header = Get<Header>("Header");
        header.damagedHp = 2000;
        header.damageWillHeal = true;
        // With damageWillHeal set, the damage is followed by MonsterHeal one second later.
        header.MonsterDamage();
        Seconds(1);
        header.MonsterHeal();
        // Between 8 and 12 particles appear as children of the Header. Two seconds later life is
        // back up to 12,000 and the particles are gone.
        Assert.InRange(Children("Header", "UnitParticle"), 8, 12);
        Seconds(2);
        Assert.Equal("12,000", Text("Header/MonsterLife"));
        Assert.Equal(0, Children("Header", "UnitParticle"));
    }

    [Fact]
    public void MonsterDeadClearsThePictureAndMonsterNewSlidesTheNextInWhilePaused() {
        Menu(1);
        Header header = Get<Header>("Header");
        // Passing null to MonsterDead clears the picture, and MonsterNew then has an empty slot to
        // fill.
        header.MonsterDead(null);
        Assert.Null(Get<UITexture>("Header/Monster").mainTexture);
        Player.ResetStage(2);
        header.MonsterNew(null);
        Assert.True(Player.isPausing);
        // The Hydra starts at x 459 and slides 320 points left to 139, while the game stays paused
        // for less than 0.45 s of that.
        Assert.Equal(459, MonsterAt().x);
        Seconds(0.45f);
        Assert.False(Player.isPausing);
        Seconds(0.1f);
        Assert.Equal(139, MonsterAt().x, 2);
        Assert.Equal("character_Hydra_large", Get<UITexture>("Header/Monster").mainTexture.name);
        // With a picture in place, MonsterNew only ends the pause.
        Player.isPausing = true;
        header.MonsterNew(null);
        Assert.False(Player.isPausing);
        Assert.Equal(139, MonsterAt().x, 2);
    }

    [Fact]
    public void HighScoreMarkPopsAndHidesAgain() {
        Menu();
        // The mark shows at once, is at full scale 1 by 0.3 s, and is hidden again by 2.8 s.
        Get<Header>("Header").HighScore();
        Assert.True(Find("Header/MarkNewHighScore").activeSelf);
        Seconds(0.3f);
        Assert.Equal(1, Find("Header/MarkNewHighScore").transform.localScale.x, 3);
        Seconds(2.5f);
        Assert.False(Find("Header/MarkNewHighScore").activeSelf);
    }

    [Fact]
    public void MonsterHopsEveryFiveSecondsWhileAtRest() {
        Menu();
        // Menu has already run one frame, so 4.8 s is 288 more frames at rest. The picture is off
        // -49 at 5.2 s and back by 5.6 s, so a hop starts between 4.8 s and 5.2 s.
        Seconds(4.8f);
        Assert.Equal(-49, MonsterAt().y);
        Seconds(0.4f);
        Assert.NotEqual(-49, MonsterAt().y, 1);
        Seconds(0.4f);
        Assert.Equal(-49, MonsterAt().y, 2);
    }

    [Fact]
    public void HighScoreShowsThePlayersScoreAtOnce() {
        Ready();
        Player.highScore = 123456;
        // The score is saved before Menu runs Player.Load, so the header reads it from the saved
        // record.
        Player.Save();
        Menu();
        Assert.Equal("123,456", Text("Header/HighScore"));
        // The mark sits just right of the printed score: -160 + 7 * 12 + 28.
        Assert.Equal(-48, Find("Header/MarkNewHighScore").transform.localPosition.x);
    }

    [Fact]
    public void LightningShowsCountAndPipsOnceUnlockedOpensTheStoreAndBlinks() {
        Menu(0);
        Engine.Frame();
        // At stage 0 the lightning button stays hidden; after ResetStage(1) it shows within two
        // frames.
        Assert.False(Find("Menu/Lightning").activeSelf);
        Player.ResetStage(1);
        Player.AddLightning(7);
        Player.freeLightning = 2;
        Engine.Frames(2);
        Assert.True(Find("Menu/Lightning").activeSelf);
        Assert.Equal("7", Text("Menu/Lightning/Label"));
        // Pips count from Free_0. With freeLightning at 2, pip 1 is lit and pip 2 shows its base.
        Assert.Equal("mark_lightning", Get<UISprite>("Menu/Lightning/Free_1").spriteName);
        Assert.Equal("mark_lightning_base", Get<UISprite>("Menu/Lightning/Free_2").spriteName);
        Click("Menu/Lightning");
        Assert.NotNull(Find("OverlayLayer/LightningStoreOverlay"));
        // Blink(0) swells the button to between 1.3 and 1.4 by 0.1 s, and it is back at 1 by 0.6
        // s.
        Get<Lightning>("Menu/Lightning").Blink(0);
        Seconds(0.1f);
        Assert.InRange(Find("Menu/Lightning").transform.localScale.x, 1.3f, 1.4f);
        Seconds(0.5f);
        Assert.Equal(1f, Find("Menu/Lightning").transform.localScale.x, 2);
    }

    [Fact]
    public void BottomUpMeterFollowsTheBoardAndAClickRaisesItAndEndsTheBlink() {
        Menu();
        Seconds(5);
        // After 5 s the x scale of the meter is about 0.5, checked to one decimal place.
        Assert.Equal(0.5f, Find("Menu/BottomUpMeter").transform.localScale.x, 1);
        Transform mark = Find("Menu/BottomUp/Mark").transform;
        Get<BottomUp>("Menu/BottomUp").Blink();
        // At 2.1 s the mark is still moving. By 2.6 s it has stopped at 0 and stays there at 2.8
        // s, so the blink ends on its own.
        Seconds(2.1f);
        Assert.True(mark.localPosition.y > 0, "the fifth cycle runs");
        Seconds(0.5f);
        Assert.Equal(0, mark.localPosition.y);
        Seconds(0.2f);
        Assert.Equal(0, mark.localPosition.y);
        Get<BottomUp>("Menu/BottomUp").Blink();
        Seconds(0.1f);
        // A click during a blink sets the meter's x scale to 0 after one frame, and the mark then
        // stays at rest.
        Click("Menu/BottomUp");
        Engine.Frame();
        Assert.Equal(0, Find("Menu/BottomUpMeter").transform.localScale.x, 2);
        Seconds(0.6f);
        Assert.Equal(0, mark.localPosition.y);
    }

    [Fact]
    public void ButtonsOpenTheirOverlaysAndPauseOnlyWhenNotPaused() {
        Menu();
        foreach (string[] pair in new[] { new[] { "Achievements", "AchievementListOverlay" }, new[] { "Extra", "ExtraOverlay" }, new[] { "Gods", "UnitListOverlay" }, new[] { "Pause", "PauseOverlay" } }) {
            Click("Menu/" + pair[0]);
            Assert.NotNull(Find("OverlayLayer/" + pair[1]));
        }
        Assert.True(Player.isPausing);
        // The game is already paused, so a second Pause click adds no second overlay.
        Click("Menu/Pause");
        Assert.Equal(1, Children("OverlayLayer", "PauseOverlay"));
        // Tapping the pause overlay ends the pause and removes it after one frame.
        Click("OverlayLayer/PauseOverlay");
        Engine.Frame();
        Assert.False(Player.isPausing);
        Assert.Equal(0, Children("OverlayLayer", "PauseOverlay"));
    }

    [Fact]
    public void TappingAUnitsPictureOpensItsDetailAboveTheCellAndRemovingItEmptiesTheSlot() {
        Menu(0, "ceto", "zeus");
        Assert.Equal("character_zeus_large", Get<UnitLayer>("Menu/UnitLayer").cellAt(1).GetChild("UnitImage").GetComponent<UITexture>().mainTexture.name);
        // This path reaches slot 0's cell, the ceto one, as the asserted index 0 confirms.
        Click("Menu/UnitLayer/UnitCell/UnitImage");
        PuzzleUnitDetailOverlay o = Get<PuzzleUnitDetailOverlay>("PuzzleOverlayLayer/PuzzleUnitDetailOverlay");
        Assert.Equal(("ceto", 0, 2), (o.unit.name, o.index, o.master.skillCost));
        // Cells sit at x -240 + 160 × index, so the detail for slot 0 opens above x -240.
        Assert.Equal(new Vector3(-240, 72, 0), o.firstPosition);
        // RemoveUnit empties slot 0 and clears its picture, and the detail closes after one frame.
        o.RemoveUnit();
        Engine.Frame();
        Assert.Null(Player.party[0]);
        Assert.Null(Get<UITexture>("Menu/UnitLayer/UnitCell/UnitImage").mainTexture);
        Assert.Equal(0, Children("PuzzleOverlayLayer", "PuzzleUnitDetailOverlay"));
    }

    [Fact]
    public void TappingAUnitsCellPushesItsSkillMenuAndAnEmptySlotDoesNothing() {
        Menu(0, "ceto", "zeus");
        UnitLayer layer = Get<UnitLayer>("Menu/UnitLayer");
        layer.cellAt(1).SendMessage("OnClick");
        Hash e = PuzzleEvent.Shift();
        // The event's values are read from the Hash by casting: zeus in slot 1, with 5 lightning.
        Assert.Equal(("SkillMenu", "zeus", 1, 5), ((string)e["name"], ((Unit)e["unit"]).name, (int)e["slot"], (int)e["lightning"]));
        ((CompilerGenerated.Callable)e["info"])();
        // The event's info callback opens the detail for that same slot 1.
        Assert.Equal(1, Get<PuzzleUnitDetailOverlay>("PuzzleOverlayLayer/PuzzleUnitDetailOverlay").index);
        // Slot 2 is empty. Neither its cell nor its picture pushes an event or opens a second
        // detail, so one detail remains.
        layer.cellAt(2).SendMessage("OnClick");
        layer.cellAt(2).GetChild("UnitImage").SendMessage("OnClick");
        Assert.Null(PuzzleEvent.Shift());
        Assert.Equal(1, Children("PuzzleOverlayLayer", "PuzzleUnitDetailOverlay"));
    }

    [Fact]
    public void MessageAndConfirmShowTheirTextAndCloseOnATap() {
        Menu();
        bool closed = false;
        MessageOverlay message = M.PresentMessage("hello");
        // The close handler runs once the tap has been handled and one frame has passed.
        message.closeHandler = () => closed = true;
        Assert.Equal("hello", message.GetComponent<UILabel>().text);
        message.SendMessage("OnClick");
        Engine.Frame();
        Assert.True(closed);
        Assert.Equal(0, Children("OverlayLayer", "MessageOverlay"));
        Assert.Equal("sure?", M.PresentConfirm("sure?").GetComponent<UILabel>().text);
    }

    [Fact]
    public void LoadResourceFallsBackFromTheLanguageToEnglishToTheBareName() {
        Player.debugCurrentLanguage = "fr";
        // "fr" has its own file. "de" falls back to the _en file, a name with no language files
        // gives the bare name, and a name with no file gives null.
        Assert.Equal("logo_fr", M.LoadResource("test/logo").name);
        Player.debugCurrentLanguage = "de";
        Assert.Equal("logo_en", M.LoadResource("test/logo").name);
        Assert.Equal("only", M.LoadResource("test/only").name);
        Assert.Null(M.LoadResource("test/none"));
        // Spaces in a character name become underscores: "Stone Golem" gives
        // character_Stone_Golem_large.
        Assert.Equal("character_Stone_Golem_large", M.LoadCharacterTexture("Stone Golem").name);
    }

    [Fact]
    public void SceneHelpersFindSetLayerAdjustDepthAndRemoveChildren() {
        Menu();
        Lightning lightning = Get<Lightning>("Menu/Lightning");
        Assert.Same(Find("Menu/Lightning/Label"), lightning.GetChild("Label"));
        Assert.Null(lightning.GetChild("None"));
        Assert.Same(Get<UISprite>("Menu/Lightning/Free_3"), lightning.GetSprite("Free_3"));
        // SetLayer reaches grandchildren too: Label, two levels below Menu, gets layer 5.
        M.SetLayer(Find("Menu"), 5);
        Assert.Equal(5, Find("Menu/Lightning/Label").layer);
        M.AdjustDepth(Find("Menu/Lightning"), 3);
        Assert.Equal((3, 3), (Get<UIWidget>("Menu/Lightning").depth, Get<UIWidget>("Menu/Lightning/Free_0").depth));
        // Destroy takes effect only at the end of the frame, so all six children are still there
        // until Engine.Frame runs.
        lightning.RemoveAllChildren();
        Assert.Equal(6, Find("Menu/Lightning").transform.Cast<Transform>().Count());
        Engine.Frame();
        Assert.Empty(Find("Menu/Lightning").transform.Cast<Transform>());
    }

    [Fact]
    public void GridLayerFindsCellsByIndexAndDataAndPlacesThemAlongX() {
        Menu(0, "ceto", "zeus");
        UnitLayer layer = Get<UnitLayer>("Menu/UnitLayer");
        Assert.Equal(4, layer.numCells);
        Assert.Equal(1, layer.indexOf(Player.party[1]));
        // A new zeus unit is not found, so the match is on the object in the party and not on its
        // name.
        Assert.Equal(-1, layer.indexOf(new Unit("zeus")));
        // Slots 2 and 3 are empty, and null matches the first of them, slot 2.
        Assert.Equal(2, layer.indexOf(null));
        // Cell 2 sits at -240 + 160 × 2 = 80. cell_position_of also gives places past the four
        // cells, such as 560 for index 5.
        Assert.Equal(80, layer.cellAt(2).transform.localPosition.x);
        Assert.Equal(-240 + 160 * 5, layer.cell_position_of(5).x);
    }

    [Fact]
    public void PlayerRecordSurvivesSaveAndLoadAndResetStageTakesTheStagesMonster() {
        Ready();
        Player.Load();
        Player.InitUnit("chimera");
        Player.PlaceUnit(2, "chimera");
        Player.highScore = 99;
        Player.AddLightning(4);
        Player.ResetStage(2);
        // The values cleared in memory here come back from the saved record when Load runs.
        Player.highScore = Player.lightning = 0;
        Player.party[2] = null;
        Player.Load();
        Assert.Equal((2, 99L, 4, "chimera"), (Player.stage, Player.highScore, Player.lightning, Player.party[2].name));
        Assert.Equal(new[] { "chimera" }, Player.allUnits.Keys.Cast<string>());
        // ResetStage(2) took stage 2's monster, a Hydra with 1,234,567 life and its turns at the
        // maximum of 5.
        Assert.Equal(("Hydra", 1234567L, 5, 5), (Player.monster.name, Player.monster.hp, Player.monster.maxTurn, Player.monster.turn));
        Assert.True(Player.isLightningUnlocked);
    }

    [Fact]
    public void I18NFallsBackToTheKeyAndPutsArgumentsInPlace() {
        Ready();
        Assert.Equal("Zeus", I18N.Text("zeus"));
        // A text with no entry comes back as its own key.
        Assert.Equal("no such text", I18NModule._("no such text"));
        Assert.Equal("Stage 3 : Zeus", I18NModule._("Stage %0 : %1", new object[] { 3, I18N.Text("zeus") }));
        // %10 is read as index 10 ("j") rather than as %1 followed by 0, which gives "a j b".
        Assert.Equal("a j b", I18NModule._("%1 %10 %0", new object[] { "b", "a", 2, 3, 4, 5, 6, 7, 8, 9, "j" }));
    }
}
