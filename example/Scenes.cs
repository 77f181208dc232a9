/*
 * Unity's part: the scenes Lobby, AutoLogin and Menu and the prefabs that the scripts load, built
 * in code as the editor would have laid them out.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the scenes and prefabs in code, and finds objects in them by path. Register only records
/// factories: Scenes.Register has to run before Engine.Load. The factories build nothing until the
/// engine loads a scene or a script asks for a prefab by name. Each hierarchy is made with Add.
/// Find resolves a path over Engine.RootObjects. Because of that, the object names given here are
/// the paths that the scripts and the host's commands use.
/// </summary>
public static class Scenes {
    public static void Register() {
        Resources.Register("menu/prefab/UnitParticle", () => Add(null, "UnitParticle", typeof(UISprite), typeof(UISpriteAnimation), typeof(UnitParticle), typeof(OneShot)));
        Resources.Register("menu/prefab/UnitCell", () => {
            // UnitCell.Initialize and UnitLayer.setup_cell both look up the child by the name
            // "UnitImage", so it must keep that name.
            GameObject cell = Add(null, "UnitCell", typeof(UISprite), typeof(BoxCollider), typeof(Button), typeof(UnitCell));
            Add(cell, "UnitImage", typeof(UITexture), typeof(BoxCollider), typeof(Button));
            return cell;
        });
        Engine.RegisterScene("Lobby", () => Add(null, "Lobby", typeof(Lobby)));
        Engine.RegisterScene("AutoLogin", () => Add(null, "AutoLogin", typeof(FetchPointBackMonoBehaviour)));
        Engine.RegisterScene("Menu", Menu);
    }

    static void Menu() {
        GameObject menu = Add(null, "Menu", typeof(Menu));
        GameObject lightning = Add(menu, "Lightning", typeof(UISprite), typeof(BoxCollider), typeof(Lightning));
        Add(lightning, "Label", typeof(UILabel));
        // The five pips Free_0 to Free_4 match Player's five free-lightning pips.
        for (int i = 0; i < 5; i++) Add(lightning, "Free_" + i, typeof(UISprite));
        // UnitLayer.Start clones this prefab once for each entry of Player.party, empty slots
        // included. That makes four cells, placed at -240, -80, 80 and 240.
        Add(menu, "UnitLayer", typeof(UnitLayer)).GetComponent<UnitLayer>().cellPrefab = Resources.Load("menu/prefab/UnitCell") as GameObject;
        Add(Add(menu, "BottomUp", typeof(UISprite), typeof(BoxCollider), typeof(BottomUp)), "Mark", typeof(UISprite));
        Add(menu, "BottomUpMeter", typeof(UISprite), typeof(BottomUpMeter));
        // Each button object is named after its script type, for example "Pause".
        foreach (Type button in new[] { typeof(Achievements), typeof(Extra), typeof(Gods), typeof(Pause), typeof(Ranking), typeof(Share) }) {
            Add(menu, button.Name, typeof(UISprite), typeof(BoxCollider), typeof(ColorButton), button);
        }
        // The name "Share" comes from the loop above, so this Find depends on it.
        menu.transform.Find("Share").gameObject.AddComponent<ShareAgent>();
        Add(menu, "Indicator", typeof(UISprite), typeof(Indicator));

        // Header and the objects after it are root objects, not children of Menu. Their paths
        // start with their own names, such as "Header/HighScore".
        GameObject header = Add(null, "Header", typeof(ValueInterpolator), typeof(Header));
        Add(header, "Monster", typeof(UITexture)).transform.localPosition = new Vector3(139, -49, 0);
        Add(header, "StageNumber", typeof(UILabel));
        Add(header, "MonsterLife", typeof(UILabel));
        Add(header, "MonsterTurn", typeof(UILabel)).transform.localPosition = new Vector3(-291, 0, 0);
        Add(header, "MarkTurn", typeof(UISprite)).transform.localPosition = new Vector3(-291, 0, 0);
        Add(header, "MarkTurnLabel", typeof(UISprite)).transform.localPosition = new Vector3(-100, 0, 0);
        Add(header, "HighScore", typeof(UILabel), typeof(ValueInterpolator), typeof(HighScore));
        Add(header, "MarkNewHighScore", typeof(UISprite));
        Add(null, "HighScoreTitle", typeof(UILabel), typeof(HighScoreTitle));
        Add(null, "OverlayLayer", typeof(OverlayLayer));
        Add(null, "PuzzleOverlayLayer", typeof(PuzzleOverlayLayer));
        Add(null, "InAppPurchase", typeof(InAppPurchase));
    }

    /// <summary>
    /// With a null parent the object is a root. Components are added in the order given.
    /// </summary>
    public static GameObject Add(GameObject parent, string name, params Type[] components) {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>An object by path: a root object's name, then its children's names, such as "Menu/Lightning".</summary>
    public static GameObject Find(string path) {
        // A path such as "Menu/Lightning/Label" splits at its first slash only, into "Menu" and
        // "Lightning/Label". Transform.Find then follows the rest as a path.
        string[] parts = path.Split('/', 2);
        // Of root objects that share a name, only the first is found.
        GameObject root = Array.Find(Engine.RootObjects(), g => g.name == parts[0]);
        if (root == null || parts.Length == 1) return root;
        Transform t = root.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }
}
