/*
 * An overlay that shows a message until it is tapped.
 */
using UnityEngine;

public class MessageOverlay : OverlayBase {
    public MessageOverlay Message(string message) {
        gameObject.AddComponent<UILabel>().text = message;
        return this;
    }
}
