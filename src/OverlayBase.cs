/*
 * An overlay: it pops open, a tap closes it and runs closeHandler, and a cell of it may be
 * highlighted while a request runs.
 */
using UnityEngine;

public class OverlayBase : MenuMonoBehaviour {
    public CompleteHandler closeHandler;
    protected OverlayCell highlighted_cell;

    public virtual void Open(bool animated) {
        Animate(EaseOutBack(FromS(TweenS(gameObject, 0.2f, 1f), 0.8f)), animated);
    }

    public virtual void Close() {
        Destroy(gameObject);
        if (closeHandler != null) closeHandler();
    }

    public void Reload(bool animated) { Open(animated); }

    public void StartHighlight(OverlayCell cell, bool animated) {
        highlighted_cell = cell;
        cell.Highlight(true, animated);
    }

    public void EndHighlight(bool animated) {
        if (highlighted_cell != null) highlighted_cell.Highlight(false, animated);
        highlighted_cell = null;
    }

    public void OnClick() { Close(); }
}
