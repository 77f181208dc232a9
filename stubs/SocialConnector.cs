/*
 * Stand-in for SocialConnector, the device's share sheet: prints what it would share.
 */
using UnityEngine;

public static class SocialConnector {
    public static void Share(string text, string url, string imagePath) {
        Debug.Log("share: " + text + " " + url + " " + imagePath);
    }
}
