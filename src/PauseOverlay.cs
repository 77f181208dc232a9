/*
 * The pause screen: the game is paused while it is open.
 */
public class PauseOverlay : OverlayBase {
    public override void Open(bool animated) {
        Player.isPausing = true;
        base.Open(animated);
    }

    public override void Close() {
        Player.isPausing = false;
        base.Close();
    }
}
