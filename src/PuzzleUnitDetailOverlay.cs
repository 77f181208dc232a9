/*
 * A party unit's details, opening from FirstPosition. RemoveUnit empties the unit's slot, tells
 * removeHandler and closes.
 */
using UnityEngine;

/// <summary>
/// Collects its unit, slot and start point through chained setters, typically inside an
/// OverlayLayer.Present setup. Open then jumps to firstPosition and tweens to the local origin
/// while the base pops its scale. RemoveUnit saves the emptied slot through Player.PlaceUnit. It
/// then tells removeHandler and closes.
/// </summary>
public class PuzzleUnitDetailOverlay : PuzzleOverlayBase {
    public Unit unit;
    public int index;
    public MasterUnit master;
    public Vector3 firstPosition;
    public CompilerGenerated.OverlayCallable removeHandler;

    public PuzzleUnitDetailOverlay Unit(Unit u) { unit = u; return this; }
    public PuzzleUnitDetailOverlay Index(int i) { index = i; return this; }
    public PuzzleUnitDetailOverlay Master(MasterUnit m) { master = m; return this; }
    public PuzzleUnitDetailOverlay FirstPosition(Vector3 p) { firstPosition = p; return this; }

    public override void Open(bool animated) {
        transform.localPosition = firstPosition;
        Animate(EaseOutCubic(TweenP(gameObject, 0.3f, 0, 0)), animated);
        base.Open(animated);
    }

    public void RemoveUnit() {
        Player.PlaceUnit(index, "");
        // The handler runs before Close destroys the overlay and runs closeHandler.
        if (removeHandler != null) removeHandler(this);
        Close();
    }
}
