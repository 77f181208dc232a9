/*
 * Tweens the widget brighter while pressed and back on release, using the widget color captured at
 * Awake as the normal color.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorButton : Button {
    public int activeBrightness;
    public bool colorChangeEnabled;

    protected UIWidget widget;
    protected Color widget_color;

    public ColorButton() {
        activeBrightness = 34;
        colorChangeEnabled = true;
    }

    public virtual void Awake() {
        widget = gameObject.GetComponent<UIWidget>();
        AdjustWidgetColor();
    }

    public virtual void OnPress(bool isPressed) {
        if (colorChangeEnabled) {
            if (isPressed) {
                EaseOutExpo(TweenC(gameObject, 0.1f, active_color()));
            } else {
                EaseOutExpo(TweenC(gameObject, 0.2f, normal_color()));
            }
        }
    }

    public virtual Color normal_color() {
        return widget_color;
    }

    public virtual Color active_color() {
        return Brightness(normal_color(), activeBrightness);
    }

    /// <summary>
    /// Call this again after changing widget.color elsewhere, or release tweens back to the old
    /// captured color.
    /// </summary>
    public void AdjustWidgetColor() {
        widget_color = widget.color;
    }
}
