/*
 * The player: stage and its monster, scores, lightning, owned units and the four party slots,
 * saved as one record through SaveData. Lightning unlocks past the opening stage 0.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public class Player {
    public const int PARTY_SIZE = 4;

    public static int stage;
    public static Monster monster;
    public static long highScore;
    public static int lightning;
    /// <summary>The five free-lightning pips; this many are lit.</summary>
    public static int freeLightning;
    public static bool isPausing;
    public static bool isTester;
    public static bool isLoaded;
    public static string debugCurrentLanguage;
    /// <summary>Unit name to the Unit the player owns.</summary>
    public static Hash allUnits = new Hash();
    /// <summary>The units in the party slots; null for an empty slot.</summary>
    public static Unit[] party = new Unit[PARTY_SIZE];
    public static Hash achievements = new Hash();

    public static bool isLightningUnlocked {
        get { return stage > 0; }
    }

    public static string currentLanguage {
        get { return debugCurrentLanguage ?? PlatformStatus.CurrentLanguage(); }
    }

    /// <summary>What a play log posts.</summary>
    public static Hash status {
        get { return new Hash { { "stage", stage }, { "highScore", highScore }, { "lightning", lightning }, { "units", allUnits.Count } }; }
    }

    /// <summary>Reads the saved record; a new player starts at stage 0 with five free lightning.</summary>
    public static void Load() {
        Hash r = SaveData.player ?? new Hash { { "stage", 0 }, { "highScore", 0 }, { "lightning", 0 }, { "freeLightning", 5 }, { "isTester", false }, { "units", new List() }, { "party", new List() }, { "achievements", new Hash() } };
        stage = RuntimeServices.UnboxInt32(r["stage"]);
        monster = new Monster(GameEnv.masterStages[stage] as Hash);
        highScore = Convert.ToInt64(r["highScore"]);
        lightning = RuntimeServices.UnboxInt32(r["lightning"]);
        freeLightning = RuntimeServices.UnboxInt32(r["freeLightning"]);
        isTester = RuntimeServices.ToBool(r["isTester"]);
        achievements = r["achievements"] as Hash;
        allUnits = new Hash();
        foreach (string name in r["units"] as List) allUnits[name] = new Unit(name);
        List slots = r["party"] as List;
        for (int i = 0; i < PARTY_SIZE; i++) party[i] = i < slots.Count && (string)slots[i] != "" ? new Unit((string)slots[i]) : null;
        isLoaded = true;
    }

    public static void Save() {
        List slots = new List();
        foreach (Unit u in party) slots.Add(u == null ? "" : u.name);
        SaveData.player = new Hash { { "stage", stage }, { "highScore", highScore }, { "lightning", lightning }, { "freeLightning", freeLightning }, { "isTester", isTester }, { "units", new List(allUnits.Keys) }, { "party", slots }, { "achievements", achievements } };
    }

    /// <summary>Forgets everything the device keeps and starts over as a new player.</summary>
    public static void ResetAllData() {
        PlayerPrefs.DeleteAll();
        Load();
    }

    public static void ResetAchievements() { achievements = new Hash(); }

    public static void AddLightning(int count) {
        lightning += count;
        Save();
    }

    public static void ResetStage(int new_stage) {
        stage = new_stage;
        monster = new Monster(GameEnv.masterStages[stage] as Hash);
        Save();
    }

    public static void InitUnit(string name) {
        if (!allUnits.ContainsKey(name)) allUnits[name] = new Unit(name);
        Save();
    }

    /// <summary>Puts the named unit in the slot; "" empties it.</summary>
    public static void PlaceUnit(int slot, string name) {
        party[slot] = name == "" ? null : new Unit(name);
        Save();
    }
}
