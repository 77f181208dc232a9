/*
 * Stand-in for NGUI's widgets and helpers: UIWidget, UILabel (no font rendering: printedSize comes
 * from the text's length), UISprite, UITexture, UISpriteAnimation, UICamera's current touch and
 * NGUITools.
 */
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Color color = Color.white;
    public int depth;
    public Pivot pivot = Pivot.Center;
    public float alpha {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget {
    public string text = "";
    public int fontSize = 24;
    /// <summary>Each character is taken as half the font size wide.</summary>
    public Vector2 printedSize { get { return new Vector2(text.Length * fontSize / 2f, fontSize); } }
}

public class UISprite : UIWidget {
    public string spriteName;
}

public class UITexture : UIWidget {
    public Texture mainTexture;
}

/// <summary>Plays frameCount frames at framesPerSecond; isPlaying turns false at the end unless it loops.</summary>
public class UISpriteAnimation : MonoBehaviour {
    public int frameCount = 8;
    public int framesPerSecond = 30;
    public bool loop;
    float time;

    public bool isPlaying { get { return loop || time * framesPerSecond < frameCount; } }
    public void Update() { time += Time.deltaTime; }
}

public static class UICamera {
    public class MouseOrTouch {
        public Vector2 totalDelta;
    }
    /// <summary>The touch being handled; the host sets its drag distance.</summary>
    public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public static class NGUITools {
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

    /// <summary>Adds to the depth of every widget in the subtree.</summary>
    public static void AdjustDepth(GameObject go, int adjustment) {
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null) w.depth += adjustment;
        foreach (Transform t in go.transform) AdjustDepth(t.gameObject, adjustment);
    }
}
