/*
 * What the tests share: the game-server stand-in, started once on this machine for the run, the
 * example's scenes, and a fresh device (no saved data, services at their defaults) for each test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game-server stand-in's processes and what they print.</summary>
public static class GameServerProcess {
    static readonly StringBuilder log = new StringBuilder();

    /// <summary>Starts the stand-in and waits for its first line; it ends with the run.</summary>
    public static Process Start(int port, int minVersion) {
        Process p = new Process { StartInfo = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "GameServer.dll " + port + " " + minVersion) { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true } };
        ManualResetEventSlim started = new ManualResetEventSlim();
        p.OutputDataReceived += (s, e) => { if (e.Data == null) return; lock (log) log.AppendLine(e.Data); started.Set(); };
        p.Start();
        p.BeginOutputReadLine();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (!p.HasExited) p.Kill(); };
        Assert.True(started.Wait(20000), "the game server did not start on port " + port);
        return p;
    }

    public static string Log() { lock (log) return log.ToString(); }
}

public abstract class GameTest {
    static GameTest() {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "menu-tests-" + Environment.ProcessId);
        Scenes.Register();
        GameServerProcess.Start(8931, 0);
    }

    protected GameTest() {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.DeleteAll();
        Tapjoy.points = 0;
        Tapjoy.offline = Tapjoy.silent = false;
        Social.refuseSignIn = false;
        Player.debugCurrentLanguage = null;
        Player.isPausing = false;
        ServerConnection.timeout = 10;
        while (PuzzleEvent.Shift() != null) { }
    }

    /// <summary>Runs frames until done holds, giving replies time to arrive.</summary>
    protected static void Until(Func<bool> done) {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done()) {
            Assert.True(watch.ElapsedMilliseconds < 15000, "timed out");
            Engine.Frame();
            Thread.Sleep(1);
        }
    }

    protected static void Seconds(float s) { Engine.Frames((int)Math.Round(s * 60)); }

    /// <summary>The Lobby once the server has answered and the player is loaded.</summary>
    protected static void Lobby() {
        Engine.Load("Lobby");
        Until(() => Find("BaconRoot/UnitScroller") != null);
    }

    /// <summary>Master data and texts from the server, once for the run.</summary>
    protected static void Ready() { if (GameEnv.master == null) Lobby(); }

    /// <summary>The Menu scene after its first frame, for a new player at the stage with these units in the party.</summary>
    protected static void Menu(int stage = 0, params string[] party) {
        Ready();
        Player.Load();
        Player.ResetStage(stage);
        for (int i = 0; i < party.Length; i++) Player.PlaceUnit(i, party[i]);
        Engine.Load("Menu");
        Engine.Frame();
    }

    protected static GameObject Find(string path) { return Scenes.Find(path); }
    protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }
    protected static string Text(string path) { return Get<UILabel>(path).text; }
    protected static void Click(string path) { Find(path).SendMessage("OnClick"); }
    protected static int Children(string path, string name) { return Find(path).transform.Cast<Transform>().Count(t => t.name == name); }

    /// <summary>The texts of every Bacon label in the scene.</summary>
    protected static string[] BaconTexts() { return Engine.RootObjects().SelectMany(tree).Select(g => g.GetComponent<BaconText>()).Where(t => t != null).Select(t => t.text).ToArray(); }
    static IEnumerable<GameObject> tree(GameObject g) { return new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(t => tree(t.gameObject))); }

    protected static string Output(Action action) {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static void Gui(string label, int nth = 0) {
        Engine.ClickGUI(label, nth);
        Engine.Frame();
    }

    /// <summary>The finger at a point in Bacon's coordinates (y down), for one frame.</summary>
    protected static void Touch(bool down, float x, float y) {
        Engine.SetMouse(down, new Vector3(x, Bacon.screen.height - y, 0));
        Engine.Frame();
    }
}
