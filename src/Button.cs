/*
 * Plays the sound effect named by se, if set, then runs clickHandler. touchEnabled switches the
 * object's collider on or off.
 */
using System;
using UnityEngine;

[Serializable]
public class Button : MenuMonoBehaviour {
    public string se;
    public Action clickHandler;

    public Button() {
        se = "menu_tap_common";
    }

    public bool touchEnabled {
        get  { return gameObject.collider.enabled; }
        set  { gameObject.collider.enabled = value; }
    }

    public virtual void OnClick() {
        if (se != null) SoundEffector.Play(se);
        if (clickHandler != null) clickHandler();
    }
}
