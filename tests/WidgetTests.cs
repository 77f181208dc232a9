/*
 * The widgets and tween helpers, through the objects of the example's Menu scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using M = MenuMonoBehaviour;

/// <summary>
/// Tests the widget components and tween helpers on objects of the Menu scene. Each test drives
/// time with Engine.Frame or Seconds, then reads texts, colours and transforms.
/// </summary>
public class WidgetTests : GameTest {
    [Fact]
    public void ValueInterpolatorCountsAtAnEvenStepAndStopsOnTheTarget() {
        Menu();
        Player.highScore = 1000;
        List<string> shown = new List<string>();
        for (int i = 0; i < 60; i++) { Engine.Frame(); shown.Add(Text("Header/HighScore")); }
        // Frame 1 sets the target; from frame 2 it steps 3% of 1000 a frame.
        Assert.Equal(new[] { "0", "30", "60" }, shown.Take(3));
        Assert.Equal("1,000", shown.Last());
        // Frame n shows 30·(n−1): 990 at frame 34, clamped to 1,000 at frame 35. Frames 35 through
        // 60 make 26 readings of "1,000".
        Assert.Equal(26, shown.Count(s => s == "1,000"));
        ValueInterpolator vi = Get<ValueInterpolator>("Header/HighScore");
        vi.destinationValue = 5000;
        // SyncNow jumps straight to the destination without stepping.
        vi.SyncNow();
        Assert.Equal("5,000", Text("Header/HighScore"));
    }

    [Fact]
    public void IndicatorTurnsAfterEachTwoSecondDelay() {
        Menu();
        Transform t = Find("Menu/Indicator").transform;
        Seconds(2f);
        // After the two-second delay the indicator still rests at 0. A quarter second later it is
        // mid-turn, and by 0.6 seconds in total it is back at 0.
        Assert.Equal(0, t.localRotation.eulerAngles.z, 1);
        Seconds(0.25f);
        Assert.InRange(t.localRotation.eulerAngles.z, 45, 135);
        // Each turn ends where the next starts: back at 0, waiting out the delay.
        Seconds(0.35f);
        Assert.Equal(0, t.localRotation.eulerAngles.z, 1);
        Seconds(2.2f);
        Assert.InRange(t.localRotation.eulerAngles.z, 45, 135);
    }

    /// <summary>
    /// Records what SwipeReactor sends, in order. The drag deltas come first, one per OnDrag, and
    /// the direction comes last.
    /// </summary>
    class SwipeLog : MonoBehaviour {
        public List<object> messages = new List<object>();
        public void OnSwipeEnd(SwipeReactor.Direction d) { messages.Add(d); }
        public void OnSwipeDrag(float delta) { messages.Add(delta); }
    }

    [Theory]
    [InlineData(150f, 10, SwipeReactor.Direction.LR)]
    [InlineData(-60f, 2, SwipeReactor.Direction.RL)]
    [InlineData(-60f, 60, SwipeReactor.Direction.None)]
    [InlineData(25f, 2, SwipeReactor.Direction.None)]
    public void SwipeReactorTellsTheDirectionFromOffsetAndSpeed(float dx, int steps, SwipeReactor.Direction expected) {
        GameObject go = Scenes.Add(null, "Swipe", typeof(SwipeReactor), typeof(SwipeLog));
        // The touch delta is shared static state, so it is reset before each press.
        UICamera.currentTouch.totalDelta = new Vector2(0, 0);
        go.SendMessage("OnPress", true);
        for (int i = 1; i <= steps; i++) {
            UICamera.currentTouch.totalDelta = new Vector2(dx * i / steps, 0);
            go.SendMessage("OnDrag");
        }
        go.SendMessage("OnPress", false);
        List<object> log = go.GetComponent<SwipeLog>().messages;
        // The last drag reports the whole offset. 150 over 10 drags reads as LR, and −60 over 2
        // reads as RL. The same −60 spread over 60 drags is too slow, and 25 is too short, so both
        // give None.
        Assert.Equal(dx, (float)log[steps - 1], 3);
        Assert.Equal(expected, log.Last());
    }

    [Fact]
    public void ButtonPlaysItsSoundRunsItsHandlerAndSwitchesItsCollider() {
        Menu(0, "ceto");
        Assert.Contains("sound: menu_tap_common", Output(() => Click("Menu/UnitLayer/UnitCell")));
        Assert.Equal("SkillMenu", PuzzleEvent.Shift()["name"]);
        Button button = Get<Button>("Menu/UnitLayer/UnitCell");
        button.touchEnabled = false;
        Assert.False(Find("Menu/UnitLayer/UnitCell").collider.enabled);
        button.touchEnabled = true;
        Assert.True(button.touchEnabled);
    }

    [Fact]
    public void ColorButtonBrightensWhilePressed() {
        Menu();
        UIWidget widget = Get<UIWidget>("Menu/Achievements");
        widget.color = new Color(0.5f, 0.5f, 0.5f);
        // This makes the button take the grey set just above as the colour that release returns to
        // at 334.
        Get<ColorButton>("Menu/Achievements").AdjustWidgetColor();
        Find("Menu/Achievements").SendMessage("OnPress", true);
        Seconds(0.2f);
        // Pressing raises the green channel by 34/255 within 0.2 seconds.
        Assert.Equal(0.5f + 34 / 255f, widget.color.g, 3);
        Find("Menu/Achievements").SendMessage("OnPress", false);
        Seconds(0.3f);
        Assert.Equal(0.5f, widget.color.g, 3);
    }

    [Fact]
    public void OneShotParticleIsGoneWhenItsAnimationEnds() {
        Menu();
        GameObject particle = (GameObject)Object.Instantiate(Resources.Load("menu/prefab/UnitParticle"));
        // Six frames into its animation the particle still exists; 0.3 seconds later it has been
        // destroyed.
        Engine.Frames(6);
        Assert.Contains(particle, Engine.RootObjects());
        Seconds(0.3f);
        Assert.DoesNotContain(particle, Engine.RootObjects());
    }

    [Fact]
    public void TweenPairEndsOnTargetAndUnanimatedTweenLandsAtOnce() {
        Menu();
        Transform t = Find("Menu/Extra").transform;
        // FromX places the object at the start before any time passes.
        M.EaseOutCubic(M.FromX(M.TweenX(t.gameObject, 0.5f, 100), -100));
        Assert.Equal(-100, t.localPosition.x);
        Seconds(0.25f);
        Assert.InRange(t.localPosition.x, -99, 99);
        Seconds(0.3f);
        Assert.Equal(100, t.localPosition.x);
        M.Animate(M.TweenY(t.gameObject, 1, 50), false);
        Assert.Equal(50, t.localPosition.y);
    }

    [Fact]
    public void AnimateAndThenCallsBackAfterTheTweenOrAtOnceAndEndlessLoops() {
        Menu();
        GameObject go = Find("Menu/Extra");
        int calls = 0;
        M.AnimateAndThen(M.TweenS(go, 0.5f, 2), true, () => calls++);
        Seconds(0.4f);
        Assert.Equal(0, calls);
        Seconds(0.2f);
        Assert.Equal(1, calls);
        M.AnimateAndThen(M.TweenA(go, 0.5f, 0), false, () => calls++);
        Assert.Equal(2, calls);
        Assert.Equal(0, go.GetComponent<UIWidget>().alpha);
        // At 0.75 seconds the loop is halfway into its second pass: halfway from 0 to 200 is 100.
        // This shows it restarted instead of stopping at 200.
        UITweener loop = M.Endless(M.FromX(M.TweenX(go, 0.5f, 200), 0));
        Seconds(0.75f);
        Assert.Equal(100, go.transform.localPosition.x, 1);
        Assert.True(loop.enabled);
    }

    [Fact]
    public void TweenRKeepsAnglesPast360() {
        Menu();
        GameObject go = Find("Menu/Extra");
        // Halfway through, the angle reads 180, so the target of 360 is not reduced to 0, which
        // would leave the object still.
        M.EaseLinear(M.FromR(M.TweenR(go, 1, 360), 0));
        Seconds(0.5f);
        Assert.Equal(180, go.transform.localRotation.eulerAngles.z, 1);
    }
}
