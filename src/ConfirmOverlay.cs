/*
 * A message overlay that asks the player to confirm.
 */
public class ConfirmOverlay : MessageOverlay {
    public new ConfirmOverlay Message(string message) {
        base.Message(message);
        return this;
    }
}
