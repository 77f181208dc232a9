/*
 * Plays the sound effect Resources/sound/se/<name>.
 */
using UnityEngine;

public class SoundEffector {
    public static void Play(string name) {
        AudioSource.PlayClipAtPoint(Resources.Load("sound/se/" + name) as AudioClip, Vector3.zero);
    }
}
