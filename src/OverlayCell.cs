/*
 * A row of an overlay, brightened while highlighted.
 */
using UnityEngine;

public class OverlayCell : ColorButton {
    public bool highlighted;

    public void Highlight(bool on, bool animated) {
        highlighted = on;
        Animate(TweenC(gameObject, 0.1f, on ? active_color() : normal_color()), animated);
    }
}
