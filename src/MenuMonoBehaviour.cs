/*
 * Static helpers that menu scripts call to build NGUI tweens, find scene objects by name, show
 * overlays, and turn server status codes into callbacks or messages. Screens inherit it to get a
 * few instance helpers that work on their own transform. Tween builders pair up: a TweenX-style
 * call sets the target from the current state and clears the delay. An optional FromX-style call
 * then moves the object and resets the start value. The result is then passed through Animate or
 * AnimateAndThen and the Ease helpers, each of which returns the same tweener so calls can be
 * chained.
 */
using UnityEngine;

[System.Serializable]
public class MenuMonoBehaviour : MonoBehaviour {
    // create color
    public static Color RGB(uint rgb) {
        // Full opacity. For example, 0x336699 becomes roughly (0.2, 0.4, 0.6, 1).
        return RGBA(rgb, 1.0f);
    }
    /// <summary>
    /// Unpacks 0xRRGGBB one byte per channel and divides by 255. Bits above the low 24 are masked
    /// away, so an alpha byte in the top byte is ignored and the a argument is used instead.
    /// </summary>
    public static Color RGBA(uint rgb, float a) {
        return new Color((((int) rgb >> 16) & 0xff) / 255.0f, (((int) rgb >>  8) & 0xff) / 255.0f, ( ((int) rgb      ) & 0xff) / 255.0f, a);
    }
    /// <summary>
    /// Adds offset/255 to r, g and b alike and leaves alpha alone, with no clamping here. For
    /// example, an offset of 51 adds 0.2 and -51 subtracts 0.2.
    /// </summary>
    public static Color Brightness(Color color, int offset) {
        float f = ((float) offset) / 255.0f;
        return new Color(color.r + f, color.g + f, color.b + f, color.a);
    }
    
    /// <summary>
    /// The magnitude comes from Random.Range(min, max) and the sign is a coin flip. For example,
    /// (1, 3) may give 2.4 or -1.7.
    /// </summary>
    public static float RandomAbs(float min, float max) {
        return Random.Range(min, max) * (Random.Range(0f, 1f) >= 0.5f ? 1f : -1f);
    }

    // 座標生成
    public static TweenPosition TweenX(GameObject go, float duration, float x) {
        // Keeps the current y and z so that only the horizontal target changes.
        Vector3 p = go.transform.localPosition;
        p.x = x;
        TweenPosition t = TweenPosition.Begin(go, duration, p);
        // Begin may hand back a component that already carries a delay. Zeroing it makes the tween
        // start at once unless Delay is called again afterwards.
        Delay(t, 0); // サボり
        return t;
    }
    /// <summary>
    /// Meant to follow TweenX: Begin recorded the old position as the start, so this moves the
    /// object to x first and then re-reads it as the tween's start value.
    /// </summary>
    public static TweenPosition FromX(TweenPosition tween, float x) {
        Vector3 p = tween.gameObject.transform.localPosition;
        p.x = x;
        tween.gameObject.transform.localPosition = p;
        tween.SetStartToCurrentValue();
        return tween;
    }
    /// <summary>
    /// Same as TweenX on the y axis. x and z stay at their current values.
    /// </summary>
    public static TweenPosition TweenY(GameObject go, float duration, float y) {
        Vector3 p = go.transform.localPosition;
        p.y = y;
        TweenPosition t = TweenPosition.Begin(go, duration, p);
        Delay(t, 0); // サボり
        return t;
    }
    /// <summary>
    /// Counterpart of FromX for y. Call it after TweenY so the start value is overwritten with the
    /// new position.
    /// </summary>
    public static TweenPosition FromY(TweenPosition tween, float y) {
        Vector3 p = tween.gameObject.transform.localPosition;
        p.y = y;
        tween.gameObject.transform.localPosition = p;
        tween.SetStartToCurrentValue();
        return tween;
    }
    /// <summary>
    /// Sets both axes of the target at once. z comes from the current local position.
    /// </summary>
    public static TweenPosition TweenP(GameObject go, float duration, float x, float y) {
        Vector3 p = go.transform.localPosition;
        p.x = x;
        p.y = y;
        TweenPosition t = TweenPosition.Begin(go, duration, p);
        Delay(t, 0); // サボり
        return t;
    }
    
    // 回転生成
    public static TweenRotation TweenR(GameObject go, float duration, float angle) {
        // Rotates about z only, as used by flat 2D UI.
        Vector3 euler = new Vector3(0, 0, angle);
        TweenRotation t = TweenRotation.Begin(go, duration, Quaternion.Euler(euler));
        Delay(t, 0); // サボり
        // Writes the raw angle back because the quaternion round trip folds angles. For example,
        // 360 would come back as 0 and the tween would not turn a full circle.
        t.to = euler;
        return t;
    }
    /// <summary>
    /// Snaps the rotation to the given angle and stores the same raw euler value as the start, so
    /// angles outside 0 to 360 survive.
    /// </summary>
    public static TweenRotation FromR(TweenRotation tween, float angle) {
        Vector3 euler = new Vector3(0, 0, angle);
        tween.gameObject.transform.localRotation = Quaternion.Euler(euler);
        tween.SetFrom(euler);
        return tween; // サボり
    }

    // 色生成
    public static TweenColor TweenC(GameObject go, float duration, uint color) {
        // The packed colour is unpacked with RGB, whose alpha of 1 is then replaced by the
        // widget's alpha.
        return TweenC(go, duration, RGB(color));
    }
    public static TweenColor TweenC(GameObject go, float duration, Color color) {
        // Keeps the widget's present alpha, so only the hue changes. It throws if go has no
        // UIWidget.
        return TweenCA(go, duration, new Color(color.r, color.g, color.b, go.GetComponent<UIWidget>().alpha));
    }
    public static TweenColor TweenCA(GameObject go, float duration, Color color) {
        // Unlike TweenC, the alpha of the given colour is tweened too.
        TweenColor t = TweenColor.Begin(go, duration, color);
        Delay(t, 0); // サボり
        return t;
    }
    public static TweenColor FromC(TweenColor tween, Color color) {
        // Sets the widget colour, alpha included, then takes it as the tween's start. It needs a
        // UIWidget on the tween's object.
        tween.gameObject.GetComponent<UIWidget>().color = color;
        tween.SetStartToCurrentValue();
        return tween;
    }
    
    // アルファ生成
    public static TweenAlpha TweenA(GameObject go, float duration, float alpha) {
        TweenAlpha t = TweenAlpha.Begin(go, duration, alpha);
        Delay(t, 0); // サボり
        return t;
    }
    public static TweenAlpha FromA(TweenAlpha tween, float alpha) {
        // Pairs with TweenA: it sets the starting alpha on the widget and then re-reads it as the
        // start value.
        tween.gameObject.GetComponent<UIWidget>().alpha = alpha;
        tween.SetStartToCurrentValue();
        return tween;
    }
    
    // 拡縮生成
    public static TweenScale TweenS(GameObject go, float duration, float scale) {
        // Uniform x and y scale. z is always forced to 1.
        TweenScale t = TweenScale.Begin(go, duration, new Vector3(scale, scale, 1));
        Delay(t, 0); // サボり
        return t;
    }
    public static TweenScale TweenS(GameObject go, float duration, float sx, float sy) {
        TweenScale t = TweenScale.Begin(go, duration, new Vector3(sx, sy, 1));
        Delay(t, 0); // サボり
        return t;
    }
    public static TweenScale TweenSX(GameObject go, float duration, float scale) {
        // Keeps the current y scale, so only the width changes. z is set to 1.
        TweenScale t = TweenScale.Begin(go, duration, new Vector3(scale, go.transform.localScale.y, 1));
        Delay(t, 0); // サボり
        return t;
    }
    public static TweenScale TweenSY(GameObject go, float duration, float scale) {
        // Keeps the current x scale and changes only y.
        TweenScale t = TweenScale.Begin(go, duration, new Vector3(go.transform.localScale.x, scale, 1));
        Delay(t, 0); // サボり
        return t;
    }
    public static TweenScale FromS(TweenScale tween, float scale) {
        // Sets the scale directly and then records it as the start. It resets z to 1 like the
        // Tween scale helpers.
        tween.gameObject.transform.localScale = new Vector3(scale, scale, 1);
        tween.SetStartToCurrentValue();
        return tween;
    }
    public static TweenScale FromSX(TweenScale tween, float scale) {
        // Keeps the current y scale, which is read before the write, and sets only x.
        tween.gameObject.transform.localScale = new Vector3(scale, tween.gameObject.transform.localScale.y, 1);
        tween.SetStartToCurrentValue();
        return tween;
    }
    public static TweenScale FromSY(TweenScale tween, float scale) {
        // Keeps the current x scale and sets only y before taking the start value.
        tween.gameObject.transform.localScale = new Vector3(tween.gameObject.transform.localScale.x, scale, 1);
        tween.SetStartToCurrentValue();
        return tween;
    }
    
    // tween生成
    public static UITweener Animate(UITweener tween, bool animated) {
        // When animation is off, it samples the end state at factor 1 and disables the tweener.
        // The object lands at its target at once and never plays.
        if (!animated) {
            tween.Sample(1f, true);
            tween.enabled = false;
        }
        
        return tween;
    }
    
    /// <summary>
    /// Runs Animate first, so a non-animated tween is already at its end state by the time the
    /// callback fires.
    /// </summary>
    public static UITweener AnimateAndThen(UITweener tween, bool animated, CompleteHandler callback) {
        Animate(tween, animated);
        if (callback != null) {
            if (animated) {
                // Wrapped in a oneShot EventDelegate so the callback runs only on the first
                // finish, not on later replays or loops.
                EventDelegate ed = new EventDelegate(delegate () {
                    callback();
                });
                ed.oneShot = true;
                tween.AddOnFinished(ed);
            } else {
                // There is nothing to wait for, so the callback runs straight away within this
                // call.
                callback();
            }
        }
        return tween;
    }
    
    public static UITweener Delay(UITweener tween, float delay) {
        tween.delay = delay;
        return tween;
    }
    public static UITweener Endless(UITweener tween) {
        // Loop style restarts from the start value each cycle. It pairs with AnimateAndThen only
        // if the caller accepts the one-shot callback firing after the first cycle.
        tween.style = UITweener.Style.Loop;
        return tween;
    }
    public static UITweener Pivot(UITweener tween, UIWidget.Pivot pivot) {
        // Changes the pivot of the widget on the tween's object, which must have a UIWidget. This
        // shifts the point that scale and rotation work around.
        tween.gameObject.GetComponent<UIWidget>().pivot = pivot;
        return tween;
    }
    
    // animation curve
    public static UITweener EaseNone(UITweener tween) {
        // Every Ease helper sets one method and clears animationCurve, so the named easing alone
        // shapes the timing.
        tween.method = UITweener.Method.EaseNone;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseLinear(UITweener tween) {
        tween.method = UITweener.Method.EaseLinear;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInQuad(UITweener tween) {
        tween.method = UITweener.Method.EaseInQuad;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutQuad(UITweener tween) {
        tween.method = UITweener.Method.EaseOutQuad;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutQuad(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutQuad;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInQuad(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInQuad;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInCubic(UITweener tween) {
        tween.method = UITweener.Method.EaseInCubic;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutCubic(UITweener tween) {
        tween.method = UITweener.Method.EaseOutCubic;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutCubic(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutCubic;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInCubic(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInCubic;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInQuart(UITweener tween) {
        tween.method = UITweener.Method.EaseInQuart;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutQuart(UITweener tween) {
        tween.method = UITweener.Method.EaseOutQuart;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutQuart(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutQuart;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInQuart(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInQuart;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInQuint(UITweener tween) {
        tween.method = UITweener.Method.EaseInQuint;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutQuint(UITweener tween) {
        tween.method = UITweener.Method.EaseOutQuint;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutQuint(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutQuint;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInQuint(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInQuint;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInSine(UITweener tween) {
        tween.method = UITweener.Method.EaseInSine;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutSine(UITweener tween) {
        tween.method = UITweener.Method.EaseOutSine;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutSine(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutSine;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInSine(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInSine;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInCirc(UITweener tween) {
        tween.method = UITweener.Method.EaseInCirc;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutCirc(UITweener tween) {
        tween.method = UITweener.Method.EaseOutCirc;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutCirc(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutCirc;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInCirc(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInCirc;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInExpo(UITweener tween) {
        tween.method = UITweener.Method.EaseInExpo;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutExpo(UITweener tween) {
        tween.method = UITweener.Method.EaseOutExpo;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutExpo(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutExpo;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInExpo(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInExpo;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInElastic(UITweener tween) {
        tween.method = UITweener.Method.EaseInElastic;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutElastic(UITweener tween) {
        tween.method = UITweener.Method.EaseOutElastic;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutElastic(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutElastic;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInElastic(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInElastic;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInBack(UITweener tween) {
        tween.method = UITweener.Method.EaseInBack;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutBack(UITweener tween) {
        tween.method = UITweener.Method.EaseOutBack;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutBack(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutBack;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInBack(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInBack;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInBounce(UITweener tween) {
        tween.method = UITweener.Method.EaseInBounce;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutBounce(UITweener tween) {
        tween.method = UITweener.Method.EaseOutBounce;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseInOutBounce(UITweener tween) {
        tween.method = UITweener.Method.EaseInOutBounce;
        tween.animationCurve = null;
        return tween;
    }
    public static UITweener EaseOutInBounce(UITweener tween) {
        tween.method = UITweener.Method.EaseOutInBounce;
        tween.animationCurve = null;
        return tween;
    }
    
    // その他
    public static void SetWidgetActive(GameObject go, bool v) {
        // NGUITools.SetActive is used instead of GameObject.SetActive so that NGUI widgets under
        // go are handled by NGUI when shown or hidden.
        NGUITools.SetActive(go, v);
    }
    
    public static void AdjustDepth(GameObject go, int depth) {
        // Delegates to NGUITools.AdjustDepth, which adds depth to the go subtree.
        NGUITools.AdjustDepth(go, depth);
    }
    
    /// <summary>
    /// Recurses through every descendant, so the whole subtree ends up on one layer.
    /// </summary>
    public static void SetLayer(GameObject go, int layer) {
        go.layer = layer;
        foreach(Transform t in go.transform) {
            SetLayer(t.gameObject, layer);
        }
    }
    
    public static GameObject GetChild(Transform tf, string name) {
        // Transform.Find matches a direct child name or a slash path, not any depth. A miss gives
        // null instead of throwing.
        Transform t = tf.Find(name);
        return (t != null) ? t.gameObject : null;
    }
    public static GameObject GetChild(GameObject g, string name) {
        return GetChild(g.transform, name);
    }
    
    public GameObject GetChild(string name) {
        return GetChild(transform, name);
    }
    
    public UISprite GetSprite(string name) {
        // Throws if no child has that name, since GetChild's null is used directly.
        return GetChild(name).GetComponent<UISprite>();
    }
    
    public void RemoveAllChildren() {
        // Destroy is deferred to the end of the frame, so the children still exist and still count
        // until then.
        foreach (Transform t in transform) {
            Destroy(t.gameObject);
        }
    }
    
    public static Button AsButton(GameObject go) {
        return go.GetComponent<Button>();
    }
    
    public static GameObject GetMenuGameObject() {
        // GameObject.Find only sees active objects, so an inactive Menu also gives null.
        GameObject go = GameObject.Find("Menu");
        return (go != null) ? go.gameObject : null;
    }
    public static Menu GetMenu() {
        GameObject go = GetMenuGameObject();
        return (go != null) ? go.GetComponent<Menu>() : null;
    }
    
    public static OverlayLayer GetOverlayLayer() {
        // There is no null check here. If no active object named OverlayLayer exists, this throws,
        // and so does every Present helper below.
        return GameObject.Find("OverlayLayer").gameObject.GetComponent<OverlayLayer>();
    }
    public static T PresentOverlay<T>() where T : OverlayBase {
        return GetOverlayLayer().Present<T>(true);
    }
    public static T PresentOverlay<T>(SetupOverlayHandler<T> setup) where T : OverlayBase {
        return GetOverlayLayer().Present<T>(true, setup);
    }
    public static MessageOverlay PresentMessage(string message) {
        // Returns the overlay itself, so a caller can attach a closeHandler, as the error handlers
        // below do.
        return PresentOverlay<MessageOverlay>().Message(message);
    }
    public static ConfirmOverlay PresentConfirm(string message) {
        return PresentOverlay<ConfirmOverlay>().Message(message);
    }
    
    public static PuzzleOverlayLayer GetPuzzleOverlayLayer() {
        // Like GetOverlayLayer but for the puzzle screen's layer, with the same throw when it is
        // absent.
        return GameObject.Find("PuzzleOverlayLayer").gameObject.GetComponent<PuzzleOverlayLayer>();
    }
    public static T PresentPuzzleOverlay<T>() where T : PuzzleOverlayBase {
        return GetPuzzleOverlayLayer().Present<T>(true);
    }
    public static T PresentPuzzleOverlay<T>(SetupOverlayHandler<T> setup) where T : PuzzleOverlayBase {
        return GetPuzzleOverlayLayer().Present<T>(true, setup);
    }
    
    public static ServerConnection API() {
        return ServerConnection.instance;
    }
    
    public static ServerConnection.CompleteHandler APIHandler(CompleteHandler complete_handler, ServerConnection.CompleteHandler error_handler) {
        // Maps one status to one branch. Ok runs complete_handler with no null check, so it must
        // be given. Any other status goes to error_handler, or to the default message handler when
        // that is null.
        return s => {
            if (s == ServerConnection.StatusCode.Ok) {
                complete_handler();
            } else if (error_handler != null) {
                error_handler(s);
            } else {
                APIDefaultErrorHandler(s);
            }
        };
    }
    
    public static ServerConnection.CompleteHandler APIHandlerWithOverlayCell(OverlayBase overlay, OverlayCell cell, CompleteHandler complete_handler, ServerConnection.CompleteHandler error_handler) {
        return APIHandlerWithOverlayCell(overlay, cell, false, complete_handler, error_handler);
    }
    public static ServerConnection.CompleteHandler APIHandlerWithOverlayCellAndReload(OverlayBase overlay, OverlayCell cell, CompleteHandler complete_handler, ServerConnection.CompleteHandler error_handler) {
        return APIHandlerWithOverlayCell(overlay, cell, true, complete_handler, error_handler);
    }
    public static ServerConnection.CompleteHandler APIHandlerWithOverlayCell(OverlayBase overlay, OverlayCell cell, bool will_reload, CompleteHandler complete_handler, ServerConnection.CompleteHandler error_handler) {
        // Highlighting starts when the handler is built, not when the server answers. Build it
        // just before the request is sent.
        overlay.StartHighlight(cell, true);
        
        return APIHandler(delegate () {
            if (complete_handler != null) complete_handler();
            // After success the overlay is either reloaded in place or closed, depending on
            // will_reload. No EndHighlight is called on this path.
            if (will_reload) overlay.Reload(true); else overlay.Close();
        }, delegate (ServerConnection.StatusCode s) {
            if (error_handler != null) error_handler(s); else APIDefaultErrorHandler(s);
            // The error handler runs before the highlight is removed, and the overlay stays open
            // so the user can retry.
            overlay.EndHighlight(true);
        });
    }

    public static void APIDefaultErrorHandler(ServerConnection.StatusCode status) {
        APIDefaultErrorHandler(status, null);
    }
    /// <summary>
    /// Picks a localized message for network, timeout and session errors. Any other status goes to
    /// VersionCheck, and the raw status name is shown only when that returns false. For example,
    /// TimeOut shows the retry text and calls callback when it is closed.
    /// </summary>
    public static void APIDefaultErrorHandler(ServerConnection.StatusCode status, CompleteHandler callback) {
        object overlay = null;
        if (status == ServerConnection.StatusCode.WwwError) {
            overlay = PresentMessage(I18NModule._("Something happned during connecting network. Please check network status."));
        } else if (status == ServerConnection.StatusCode.TimeOut) {
            overlay = PresentMessage(I18NModule._("Network connection timed out. Please retry."));
        } else if (status == ServerConnection.StatusCode.SessionIdError) {
            overlay = PresentMessage(I18NModule._("You can't login on multiple device at once."));
        } else if (!VersionCheck(status, callback)) {
            overlay = PresentMessage(status.ToString());
        }
        
        // This is skipped when VersionCheck showed its own overlay, because that overlay runs the
        // callback itself.
        if (overlay != null && callback != null) (overlay as OverlayBase).closeHandler = delegate () { callback(); };
    }
    public static bool VersionCheck(ServerConnection.StatusCode status, CompleteHandler callback) {
        // Returns true only for ApiVersionError. In that case it has already presented the update
        // message, so callers must not show another one.
        if (status == ServerConnection.StatusCode.ApiVersionError) {
            (PresentMessage(I18NModule._("New version available. Please download from AppStore.")) as OverlayBase).closeHandler = delegate () {
                // Opens the localized download link on close, then runs the callback.
                Application.OpenURL(I18NModule._("http://appstore.com/mujo"));
                if (callback != null) callback();
            };
            return true;
        }
        return false;
    }
    
    public static GameObject GetInAppPurchaseGameObject() {
        GameObject go = GameObject.Find("InAppPurchase");
        return (go != null) ? go.gameObject : null;
    }
    public static InAppPurchase GetInAppPurchase() {
        GameObject go = GetInAppPurchaseGameObject();
        return (go != null) ? go.GetComponent<InAppPurchase>() : null;
    }
    
    public static void PresentRanking() {
        // The Authenticate result is ignored on purpose. present_ranking checks the flag again and
        // shows the sign-in message if login failed.
        if (Social.localUser.authenticated) present_ranking(); else Social.localUser.Authenticate(_ => present_ranking());
    }
    public static void present_ranking() {
        if (Social.localUser.authenticated) Social.ShowLeaderboardUI(); else PresentMessage(I18NModule._("Please sign in to Google Play."));
    }
    
    public static void PresentAchievements() {
        // Same flow as PresentRanking, ending in the achievements UI or the sign-in message.
        if (Social.localUser.authenticated) present_achievements(); else Social.localUser.Authenticate(_ => present_achievements());
    }
    public static void present_achievements() {
        if (Social.localUser.authenticated) Social.ShowAchievementsUI(); else PresentMessage(I18NModule._("Please sign in to Google Play."));
    }
    
    public static GameObject GetPuzzleGameObject() {
        GameObject go = GameObject.Find("PuzzleController");
        return (go != null) ? go.gameObject : null;
    }
    public static PuzzleController GetPuzzleController() {
        GameObject go = GetPuzzleGameObject();
        return (go != null) ? go.GetComponent<PuzzleController>() : null;
    }
    
    public static UnityEngine.Object LoadResource(string name) {
        // Tries the current language first, then English, then the bare name. For example, "logo"
        // with currentLanguage "fr" tries "logo_fr", "logo_en" and "logo", and gives null if none
        // loads.
        Object o = Resources.Load(name + "_" + Player.currentLanguage);
        return (o != null) ? o : ((o = Resources.Load(name + "_en")) != null ? o : Resources.Load(name));
    }
    public static UnityEngine.Object LoadCharacterTexture(string name) {
        // Spaces become underscores. For example, "Red Fox" loads
        // menu/texture/character/character_Red_Fox_large through the language fallbacks.
        return LoadResource("menu/texture/character/character_" + name.Replace(" ", "_") + "_large");
    }
    
    public static void SendPlayLog(string name) {
        // Failures show nothing except a version prompt. Other errors from either call are dropped
        // silently.
        API().PostPlayerStatus(name, Player.status, s => {
            if (s == ServerConnection.StatusCode.Ok) {
                // On success it chains a reward request, whose status is used only to detect a
                // version mismatch.
                API().GetReward(r => VersionCheck(r, null));
            } else {
                VersionCheck(s, null);
            }
        });
    }

    public void Share(string m) {
        // Does nothing unless a ShareAgent sits on this same GameObject.
        ShareAgent agent = this.gameObject.GetComponent<ShareAgent>();
        if (agent != null) agent.StartShare(m);
    }
}
