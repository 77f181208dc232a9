/*
 * The host example: starts on the Lobby and reads commands from standard input, one a line.
 *   frames [N]               run N frames, 1/60 s each (default 1)
 *   load SCENE               load Lobby, AutoLogin or Menu
 *   send PATH METHOD [ARG]   send a message (OnClick, OnPress true, any public method) to an object
 *   drag PATH DX [STEPS]     press the object, drag it by DX over STEPS frames (default 10), release
 *   gui [#N] LABEL           click the GUI button of that label (the Nth of that label, from 0)
 *   touch down|move|up X Y   the finger on the screen, in Bacon's coordinates (y down)
 *   pause / resume           leave the app and come back
 *   show [PATH]              an object's subtree, or every root object
 *   tapjoy POINTS|offline|silent   what the offer-wall stand-in answers
 *   signin allow|refuse      whether the platform's sign-in stand-in lets the player in
 */
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

Scenes.Register();
Engine.Load("Lobby");
string line;
while ((line = Console.ReadLine()) != null) {
    string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0 || w[0].StartsWith("#")) continue;
    try {
        switch (w[0]) {
            case "frames":
                // At the device's pace, so that the server's replies arrive between frames.
                for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0; i--) { Engine.Frame(); Thread.Sleep(16); }
                break;
            case "load": Engine.Load(w[1]); break;
            case "send":
                GameObject target = Scenes.Find(w[1]);
                if (w.Length > 3) target.SendMessage(w[2], w[3]); else target.SendMessage(w[2]);
                break;
            case "drag":
                GameObject dragged = Scenes.Find(w[1]);
                int steps = w.Length > 3 ? int.Parse(w[3]) : 10;
                UICamera.currentTouch.totalDelta = new Vector2(0, 0);
                dragged.SendMessage("OnPress", true);
                for (int i = 1; i <= steps; i++) {
                    UICamera.currentTouch.totalDelta = new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture) * i / steps, 0);
                    dragged.SendMessage("OnDrag");
                    Engine.Frame();
                }
                dragged.SendMessage("OnPress", false);
                break;
            case "gui":
                bool numbered = w.Length > 1 && w[1].StartsWith("#");
                string rest = line.Trim().Substring(3).Trim();
                Engine.ClickGUI(numbered ? rest.Substring(w[1].Length).Trim() : rest, numbered ? int.Parse(w[1].Substring(1)) : 0);
                Engine.Frame();
                break;
            case "touch":
                Engine.SetMouse(w[1] != "up", new Vector3(float.Parse(w[2]), Bacon.screen.height - float.Parse(w[3]), 0));
                Engine.Frame();
                break;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            case "show":
                foreach (GameObject go in w.Length > 1 ? new[] { Scenes.Find(w[1]) } : Engine.RootObjects()) Show(go, "");
                break;
            case "tapjoy":
                Tapjoy.offline = w[1] == "offline";
                Tapjoy.silent = w[1] == "silent";
                if (int.TryParse(w[1], out int points)) Tapjoy.points = points;
                break;
            case "signin": Social.refuseSignIn = w[1] == "refuse"; break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    } catch (NullReferenceException) when (w.Length > 1 && Scenes.Find(w[1]) == null) {
        Console.WriteLine("no object " + w[1]);
    } catch (Exception e) {
        Console.WriteLine("error: " + e.Message);
    }
}

static void Show(GameObject go, string indent) {
    Transform t = go.transform;
    string line = indent + go.name + (go.activeSelf ? "" : " (inactive)") + " at " + t.localPosition + " scale " + t.localScale + " angle " + t.localRotation.eulerAngles.z;
    foreach (Component c in new Component[] { go.GetComponent<UIWidget>(), go.GetComponent<BaconText>(), go.GetComponent<BaconTexture>() }) {
        if (c is UIWidget widget) line += " color " + widget.color;
        if (c is UILabel label) line += " text \"" + label.text + "\"";
        if (c is UISprite sprite) line += " sprite " + sprite.spriteName;
        if (c is UITexture texture) line += " texture " + (texture.mainTexture == null ? "none" : texture.mainTexture.name);
        if (c is BaconText text) line += " text \"" + text.text + "\"";
        if (c is BaconTexture plate) line += " color " + plate.material.color;
    }
    Console.WriteLine(line);
    foreach (Transform child in t) Show(child.gameObject, indent + "  ");
}
