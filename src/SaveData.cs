/*
 * What the device keeps in PlayerPrefs: the offer-wall points awaiting conversion, the chosen
 * server and the player's saved record.
 */
using Boo.Lang;
using UnityEngine;
using Utils;

public class SaveData {
    public static int tapPoints {
        get { return PlayerPrefs.GetInt("tapPoints", 0); }
        set { PlayerPrefs.SetInt("tapPoints", value); }
    }

    public static int server_name_index {
        get { return PlayerPrefs.GetInt("server_name_index", 0); }
        set { PlayerPrefs.SetInt("server_name_index", value); }
    }

    /// <summary>Null until the first Save.</summary>
    public static Hash player {
        get {
            string json = PlayerPrefs.GetString("player", null);
            return json == null ? null : UtilsModule.FromJson(json) as Hash;
        }
        set { PlayerPrefs.SetString("player", UtilsModule.ToJson(value)); }
    }
}
