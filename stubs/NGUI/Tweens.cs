/*
 * Stand-in for NGUI's tweens: UITweener with its easing methods, one-shot finished delegates and
 * loop style, and the position, rotation, colour, alpha and scale tweens with Begin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Begin sets from and to, then calls Restart, which resets the clock and enables the component.
/// Each Update then waits out delay, adds deltaTime/duration to factor, and passes it through
/// Sample, which clamps it to 0..1 and eases it by method. Sample hands the result to the
/// subclass's OnUpdate, which lerps its one property and runs onFinished when the tween ends. A
/// zero or negative duration jumps to the end value inside Restart.
/// </summary>
public class EventDelegate {
    public delegate void Callback();
    public Callback callback;
    public bool oneShot;
    public EventDelegate(Callback call) { callback = call; }
}

public abstract class UITweener : MonoBehaviour {
    public enum Style { Once, Loop, PingPong }
    public enum Method {
        EaseNone, EaseLinear,
        EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseOutInQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseOutInCubic,
        EaseInQuart, EaseOutQuart, EaseInOutQuart, EaseOutInQuart, EaseInQuint, EaseOutQuint, EaseInOutQuint, EaseOutInQuint,
        EaseInSine, EaseOutSine, EaseInOutSine, EaseOutInSine, EaseInCirc, EaseOutCirc, EaseInOutCirc, EaseOutInCirc,
        EaseInExpo, EaseOutExpo, EaseInOutExpo, EaseOutInExpo, EaseInElastic, EaseOutElastic, EaseInOutElastic, EaseOutInElastic,
        EaseInBack, EaseOutBack, EaseInOutBack, EaseOutInBack, EaseInBounce, EaseOutBounce, EaseInOutBounce, EaseOutInBounce,
    }

    public float delay;
    public float duration = 1;
    public Style style = Style.Once;
    public Method method = Method.EaseLinear;
    public AnimationCurve animationCurve;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    protected float factor;
    float waited;

    public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }
    public abstract void SetStartToCurrentValue();
    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Sample(float factor, bool isFinished) { OnUpdate(ease(method, Math.Clamp(factor, 0f, 1f)), isFinished); }

    /// <summary>Starts the tween over: called by each Begin.</summary>
    protected void Restart(float duration) {
        this.duration = duration;
        factor = 0;
        waited = 0;
        enabled = true;
        if (duration <= 0) { Sample(1, true); enabled = false; }
    }

    public void Update() {
        if (waited < delay) { waited += Time.deltaTime; return; }
        factor += Time.deltaTime / duration;
        if (factor < 1) { Sample(factor, false); return; }
        // A loop starts again from its start value and runs its finished delegates at each cycle's end.
        bool looping = style == Style.Loop;
        if (looping) factor -= (float)Math.Floor(factor);
        Sample(looping ? factor : 1, !looping);
        enabled = looping;
        // One-shot delegates are dropped before any runs, so a delegate may restart this tweener.
        EventDelegate[] finished = onFinished.ToArray();
        onFinished.RemoveAll(d => d.oneShot);
        foreach (EventDelegate d in finished) d.callback();
    }

    static float ease(Method method, float t) {
        string name = method.ToString();
        if (name.StartsWith("EaseInOut")) return t < 0.5f ? ease_in(name.Substring(9), t * 2) / 2 : 1 - ease_in(name.Substring(9), 2 - t * 2) / 2;
        if (name.StartsWith("EaseOutIn")) return t < 0.5f ? (1 - ease_in(name.Substring(9), 1 - t * 2)) / 2 : 0.5f + ease_in(name.Substring(9), t * 2 - 1) / 2;
        if (name.StartsWith("EaseOut")) return 1 - ease_in(name.Substring(7), 1 - t);
        if (name.StartsWith("EaseIn")) return ease_in(name.Substring(6), t);
        return t;
    }

    /// <summary>Each family's ease-in curve; the out, in-out and out-in forms mirror it.</summary>
    static float ease_in(string family, float t) {
        switch (family) {
            case "Quad": return t * t;
            case "Cubic": return t * t * t;
            case "Quart": return t * t * t * t;
            case "Quint": return t * t * t * t * t;
            case "Sine": return 1 - (float)Math.Cos(t * Math.PI / 2);
            case "Circ": return 1 - (float)Math.Sqrt(1 - t * t);
            case "Expo": return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
            case "Elastic": return t == 0 || t == 1 ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
            case "Back": return t * t * (2.70158f * t - 1.70158f);
            case "Bounce": return 1 - bounce_out(1 - t);
        }
        return t;
    }

    static float bounce_out(float t) {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
        if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
        return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
    }

    /// <summary>Restarts the tween of that type on go (adding one if it has none) from the current value to the target that aim sets.</summary>
    protected static T Begin<T>(GameObject go, float duration, Action<T> aim) where T : UITweener {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.SetStartToCurrentValue();
        aim(tween);
        tween.Restart(duration);
        return tween;
    }
}

public class TweenPosition : UITweener {
    public Vector3 from, to;
    public override void SetStartToCurrentValue() { from = transform.localPosition; }
    protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = Vector3.Lerp(from, to, f); }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, t => t.to = pos); }
}

/// <summary>Turns through the euler angles between from and to, so angles past 360 keep turning.</summary>
public class TweenRotation : UITweener {
    public Vector3 from, to;
    public override void SetStartToCurrentValue() { from = transform.localRotation.eulerAngles; }
    public void SetFrom(Vector3 euler) { from = euler; }
    protected override void OnUpdate(float f, bool isFinished) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) { return Begin<TweenRotation>(go, duration, t => t.to = rot.eulerAngles); }
}

public class TweenColor : UITweener {
    public Color from, to;
    public override void SetStartToCurrentValue() { from = GetComponent<UIWidget>().color; }
    protected override void OnUpdate(float f, bool isFinished) { GetComponent<UIWidget>().color = Color.Lerp(from, to, f); }
    public static TweenColor Begin(GameObject go, float duration, Color color) { return Begin<TweenColor>(go, duration, t => t.to = color); }
}

public class TweenAlpha : UITweener {
    public float from, to;
    public override void SetStartToCurrentValue() { from = GetComponent<UIWidget>().alpha; }
    protected override void OnUpdate(float f, bool isFinished) { GetComponent<UIWidget>().alpha = from + (to - from) * f; }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha) { return Begin<TweenAlpha>(go, duration, t => t.to = alpha); }
}

public class TweenScale : UITweener {
    public Vector3 from, to;
    public override void SetStartToCurrentValue() { from = transform.localScale; }
    protected override void OnUpdate(float f, bool isFinished) { transform.localScale = Vector3.Lerp(from, to, f); }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, t => t.to = scale); }
}
