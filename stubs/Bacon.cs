/*
 * Stand-in for the Bacon 2D drawing and touch framework that the debug lobby is built on. Its
 * objects are GameObjects placed in Bacon's screen coordinates (y down from the top); nothing is
 * drawn. BaconTouch reads the mouse into a touch, BaconPlain hands that touch to the texture under
 * it, and BaconActor runs actions and draws menus as GUI buttons.
 */
using System;
using Boo.Lang;
using UnityEngine;

public static class Bacon {
    public static Rect screen = new Rect(0, 0, 640, 1136);
    public static Vector2 center { get { return new Vector2(screen.width / 2, screen.height / 2); } }

    static GameObject root;
    /// <summary>Holds the plain objects, scrollers and textures made without a parent.</summary>
    internal static Transform Root {
        get {
            if (root == null || root.destroyed) root = new GameObject("BaconRoot");
            return root.transform;
        }
    }

    internal static T Create<T>(BaconObject parent, string name, Transform fallback) where T : BaconObject {
        GameObject go = new GameObject(name);
        go.transform.parent = parent != null ? parent.transform : fallback;
        return go.AddComponent<T>();
    }
}

public enum BaconScrollType { Vertical, Horizontal }

public class BaconObject : MonoBehaviour {
    public float width, height;
    public void SetPosition(float x, float y, float z) { transform.localPosition = new Vector3(x, y, z); }
    public void SetSize(float w, float h) { width = w; height = h; }
}

public class BaconText : BaconObject {
    public string text;
    public int fontSize;
    public TextAnchor anchor;
    public static BaconText Create(string text) { return Create(null, text); }
    public static BaconText Create(BaconObject parent, string text) {
        BaconText t = Bacon.Create<BaconText>(parent, "BaconText", null);
        t.text = text;
        return t;
    }
}

public class BaconTexture : BaconObject {
    public Color color = Color.white;
    public Material material = new Material();
    public Hash @params = new Hash();
    public Action<BaconTouch, BaconTexture> touchEvent;
    public Texture texture;
    public static BaconTexture Create(BaconObject parent, Texture texture) {
        BaconTexture t = Bacon.Create<BaconTexture>(parent, "BaconTexture", Bacon.Root);
        t.texture = texture;
        return t;
    }
}

public class BaconScroller : BaconObject {
    public BaconScrollType type;
    public static BaconScroller Create(BaconScrollType type) {
        BaconScroller s = Bacon.Create<BaconScroller>(null, "BaconScroller", Bacon.Root);
        s.type = type;
        return s;
    }
}

public class BaconPlain : BaconObject {
    public static BaconPlain Create(BaconObject parent, string name) { return Bacon.Create<BaconPlain>(parent, name, Bacon.Root); }

    /// <summary>Destroys every object made without a parent, with what hangs under it.</summary>
    public static void ResetRoot() {
        foreach (Transform t in Bacon.Root) Destroy(t.gameObject);
    }

    /// <summary>Hands this frame's touch to the first touchable texture under it.</summary>
    public static void UpdateTouchEvent() {
        BaconTouch touch = BaconTouch.current;
        if (touch == null) return;
        foreach (GameObject go in Engine.objects.ToArray()) {
            BaconTexture t = go.GetComponent<BaconTexture>();
            if (t == null || t.touchEvent == null || !go.activeInHierarchy) continue;
            Vector3 c = t.transform.TransformPoint(Vector3.zero);
            if (Math.Abs(touch.baconPosition.x - c.x) <= t.width / 2 && Math.Abs(touch.baconPosition.y - c.y) <= t.height / 2) {
                t.touchEvent(touch, t);
                return;
            }
        }
    }
}

public class BaconTouch {
    static BaconTouch finger;
    /// <summary>This frame's touch event, or null when the finger is up or at rest.</summary>
    public static BaconTouch current;
    public bool isBegan, isMoved, isEnded;
    public Vector2 baconPosition, beganPosition;

    /// <summary>Reads the mouse into the current touch, in Bacon coordinates.</summary>
    public static void InputDevice() {
        current = null;
        Vector2 p = new Vector2(Input.mousePosition.x, Bacon.screen.height - Input.mousePosition.y);
        if (Input.GetMouseButtonDown(0)) finger = new BaconTouch { beganPosition = p, baconPosition = p };
        if (finger == null) return;
        finger.isBegan = Input.GetMouseButtonDown(0);
        finger.isEnded = Input.GetMouseButtonUp(0);
        finger.isMoved = !finger.isBegan && !finger.isEnded && Vector2.Distance(p, finger.baconPosition) > 0;
        finger.baconPosition = p;
        if (finger.isBegan || finger.isMoved || finger.isEnded) current = finger;
        if (finger.isEnded) finger = null;
    }
}

/// <summary>Runs one action a frame, and draws menus as rows of GUI buttons.</summary>
public class BaconActor : MonoBehaviour {
    Action current_action = delegate { }, last_action;
    BaconText screen_text;
    /// <summary>True on the first frame that a new action runs.</summary>
    public bool isFirst;

    public Action action {
        get {
            isFirst = current_action != last_action;
            last_action = current_action;
            return current_action;
        }
    }

    public void update_action(Action next) { current_action = next; }

    public void set_screen_text(string text, int line) {
        if (screen_text == null) screen_text = BaconText.Create(text);
        screen_text.text = text;
        screen_text.SetPosition(Bacon.center.x, Bacon.center.y + line * 48, 0);
    }

    public void DestroyScreenText() {
        if (screen_text != null) Destroy(screen_text.gameObject);
        screen_text = null;
    }

    /// <summary>One button an item across the screen at (x, y), in fractions of the screen; a click calls handler with its index.</summary>
    public void draw_menu(float x, float y, List items, Action<int> handler) {
        float w = Bacon.screen.width / items.Count;
        for (int i = 0; i < items.Count; i++) {
            if (GUI.Button(new Rect(x * Bacon.screen.width + i * w, y * Bacon.screen.height, w, Bacon.screen.height * 0.08f), items[i] as string)) handler(i);
        }
    }
    public void draw_menu(float x, float y, List items, Action<object> handler) { draw_menu(x, y, items, delegate (int i) { handler(i); }); }

    public int clamp(int value, int min, int max) { return Mathf.Clamp(value, min, max); }
}
