/*
 * Repeats a 0.5-second 180-degree spin with a 2-second delay, restarting from its own completion
 * callback.
 */
using System;
using UnityEngine;

[Serializable]
public class Indicator : MenuMonoBehaviour {
    public Indicator() { }

    public void Start() {
        rotate();
    }

    public void rotate() {
        AnimateAndThen(EaseInOutBack(Delay(FromR(TweenR(gameObject, 0.5f, 180f), 0), 2f)), true, rotate);
    }
}
