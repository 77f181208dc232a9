/*
 * Runs a debug lobby that fetches master data from the server and then the English texts, and
 * marks the saved player as a tester. A list of touchable user plates follows once loading is
 * done. Start sets up the connection and on-screen labels. Update polls touches, runs whichever
 * action update_action last set and drains puzzle events. The load callbacks move the action from
 * act_start to act_loop, which builds the scroller. OnGUI draws debug buttons in debug builds
 * only, and some of them reset data, change the server index and reload the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using Utils;

using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Lobby : BaconActor {
    /// <summary>
    /// One entry per user row, in list order; reset_plates walks all of them to clear the
    /// highlight.
    /// </summary>
    protected BaconTexture[] plates;
    protected BaconText url_text;
    protected BaconText ver_text;
    /// <summary>
    /// Cleared once a login starts, so Update stops feeding touches to the plates.
    /// </summary>
    protected bool is_touch_enable;
    /// <summary>
    /// selected means a plate was highlighted by a touch that has not ended; is_moving means that
    /// touch has since dragged away.
    /// </summary>
    protected bool selected;
    protected bool is_moving;

    protected ServerConnection api;
    protected List all_users;

    public Lobby() {
        is_touch_enable = true;
    }

    [NonSerialized]
    protected static Color PLATE_COLOR = new Color(0.2f, 0.2f, 0.2f, 0.2f);
    [NonSerialized]
    protected static Color PLATE_ACTIVE_COLOR = new Color(0.6f, 0.6f, 0.6f, 0.2f);

    /// <summary>
    /// Nothing past the "connecting..." text appears until GetMaster reports Ok and the text
    /// request calls back. On any other status the action is never switched and the screen stays on
    /// the connecting text.
    /// </summary>
    public void Start() {
        Player.isPausing = false;

        api = ServerConnection.instance;
        api.GetMaster(delegate(ServerConnection.StatusCode status) {
            if (status == ServerConnection.StatusCode.Ok) {
                Player.Load();
                Player.isTester = true;
                Player.Save();

                all_users = new List(GameEnv.master["users"] as List);
                api.GetMasterTexts("en", delegate(ServerConnection.StatusCode a) {
                    this.update_action(new Action(act_start));
                    UtilsModule.puts(I18N.Text("zeus"));
                    UtilsModule.p(GameEnv.masterProducts);
                    UtilsModule.p(Player.allUnits);
                });

            }
        });

        this.set_screen_text("connecting...", 0);

        url_text = BaconText.Create("url");
        // Both labels are placed as offsets from twice Bacon.center.y, 56 and 32 units away, so
        // they stay near the same screen edge whatever the resolution.
        url_text.SetPosition(4, (int)(Bacon.center.y * 2 - 48 - 8), 0);
        url_text.fontSize = 20;
        ver_text = BaconText.Create("Build Version: " + App.buildVersion);
        ver_text.SetPosition(4, (int)(Bacon.center.y * 2 - 24 - 8), 0);
        ver_text.fontSize = 20;
    }

    public void Update() {
        if (is_touch_enable) {
            BaconTouch.InputDevice();
            BaconPlain.UpdateTouchEvent();
        }

        // Runs the current action delegate, first act_start and then act_loop once the loads
        // finish.
        action();
        shift_event();

        // Refreshed every frame, so the label follows the current server name and root URL.
        url_text.text = "Server: " + ServerConnection.server_name + " " + ServerConnection.url_root;
    }

    public void shift_event() {
        // Pulls queued events one at a time until Shift returns null, so each frame empties the
        // queue.
        for(;;) {
            Hash h = PuzzleEvent.Shift();
            if (h == null) return;

            UtilsModule.p(h);
        }
    }

    public void act_start() {
        if (is_ready()) this.update_action(new Action(act_loop));
    }

    public bool is_ready() {
        return true;
    }

    public void act_loop() {
        // Builds the list only when isFirst holds, so the scroller is not rebuilt on every frame
        // of act_loop.
        if (isFirst) valid_users_complete();
    }

    public void valid_users_complete() {
        // Clears earlier plain objects and the connecting text before the scroller is built.
        BaconPlain.ResetRoot();
        this.DestroyScreenText();
        int n = all_users.Count;

        BaconScroller scroller = BaconScroller.Create(BaconScrollType.Vertical);
        float sw = Bacon.screen.width;
        // Height is 48 units per row plus 16, matching the 48-unit row pitch and 8-unit top margin
        // used for each plate below.
        int sh = clamp(n, 25, 1000) * 48 + 16;
        scroller.SetSize((int)sw, sh);
        scroller.SetPosition(0, 212, -3);

        scroller.name = "UnitScroller";

        BaconTexture base_plate = BaconTexture.Create(scroller, null);
        // Centers the dark backing on the scroller's height, shifted up by half a row (24) to line
        // up with the first row.
        base_plate.SetPosition((int)Bacon.center.x, 0 + sh / 2 - 24, 2);
        base_plate.SetSize((int)(Bacon.screen.width * 0.95f), sh);
        base_plate.color = new Color(0, 0, 0, 0.25f);

        BaconPlain pane = BaconPlain.Create(scroller, "Scroller Base");

        int i = 0;
        plates = new BaconTexture[n];
        foreach (object user in all_users) {
            Hash h = (Hash)user;

            int id = RuntimeServices.UnboxInt32(h["id"]);
            string login = h["login"] as string;
            string name = h["name"] as string;

            int x = 32;
            // Rows are 48 apart starting at 8, so the third user (i = 2) sits at y = 104.
            int y = i * 48 + 8;
            int z = 0;

            int font_size = 40;
            BaconText t;
            // Each row has an id label right-aligned at x+64, a name left-aligned at x+80 and a
            // rating right-aligned at x+496.
            t = BaconText.Create(pane, id.ToString());
            t.SetPosition(x + 64, y, z);
            t.fontSize = font_size;
            t.anchor = TextAnchor.MiddleRight;

            t = BaconText.Create(pane, name);
            t.fontSize = font_size;
            t.SetPosition(x + 80, y, z);
            t.anchor = TextAnchor.MiddleLeft;

            t = BaconText.Create(pane, h["rating"].ToString());
            t.fontSize = font_size;
            t.SetPosition(x + 496, y, z);
            t.anchor = TextAnchor.MiddleRight;

            int w = 512;
            int v = 48;
            BaconTexture bg = BaconTexture.Create(pane, null);
            bg.material.color = PLATE_COLOR;
            bg.SetPosition((int)(Bacon.center.x - 40), y, z + 1);
            bg.SetSize(w, v);
            // The plate carries the login and user id that event_name_plate reads when the touch
            // ends; is_active is added later by the touch code.
            bg.@params = new Hash {
                { "login",   login },
                { "user_id", id    },
            };
            bg.touchEvent = event_name_plate;
            plates[i] = bg;

            i++;
        }
    }

    /// <summary>
    /// The first touch on a plate highlights it and sets selected. Moving more than 8 units from
    /// the start point clears the highlight and sets is_moving. On release, login starts only if
    /// the touch never moved and this plate is still active. All plates are reset on release either
    /// way.
    /// </summary>
    public void event_name_plate(BaconTouch touch, BaconTexture bacon) {
        if (touch.isEnded) {
            if (!is_moving && RuntimeServices.ToBool(bacon.@params["is_active"])) {
                user_login((string)bacon.@params["login"], RuntimeServices.UnboxInt32(bacon.@params["user_id"]));

                this.set_screen_text("login connecting...", 0);

                is_touch_enable = false;
            }

            reset_plates();
            selected = false;
            is_moving = false;

        } else if (touch.isBegan || touch.isMoved) {
            if (selected) {
                float d = Vector2.Distance(touch.baconPosition, touch.beganPosition);
                if (!(d <= 8)) {
                    reset_plates();
                    is_moving = true;
                }
            } else {
                // reset_plates runs before the highlight, so only one plate is ever active and
                // every plate gets an is_active entry.
                reset_plates();
                bacon.material.color = PLATE_ACTIVE_COLOR;
                bacon.@params["is_active"] = true;
                selected = true;
            }
        }
    }

    public void reset_plates() {
        foreach (BaconTexture b in plates) {
            b.material.color = PLATE_COLOR;
            b.@params["is_active"] = false;
        }
    }

    public void user_login(string login, int user_id) {
        Application.LoadLevel("AutoLogin");
    }

    public void callback_print_login_status(ServerConnection.StatusCode status_code, string login) {
        UtilsModule.puts(status_code);
        UtilsModule.puts("login => " + login);
    }

    public void callback_print_status(ServerConnection.StatusCode status_code) {
        UtilsModule.p(status_code);
    }

    /// <summary>
    /// The top and debug menus need loaded player data. The scene and language menus work even
    /// before the server answers.
    /// </summary>
    public void OnGUI() {
        if (Debug.isDebugBuild) {
            if (Player.isLoaded) {
                top_menu();
                debug_menu();
                unit_menu();
            }
            scene_menu();
            lang0_menu();
            lang1_menu();
            lang2_menu();
        }
    }

    public void top_menu() {
        var ms = new List(new object[] { "RESET ALL DATA", "RESET ACHIEV.", "Add Lightning", "CHANGE SERVER" });
        this.draw_menu(0, 0, ms, delegate(int i) {
            if (i == 0) {
                // Keeps the chosen server index across the full data reset, so the lobby
                // reconnects to the same server.
                int server_name_index = SaveData.server_name_index;
                Player.ResetAllData();
                SaveData.server_name_index = server_name_index;
            }
            if (i == 1) {
                Player.ResetAchievements();
                Player.Save();
                GameCenterPlatform.ResetAllAchievements(delegate(bool s) { });
            }
            if (i == 2) Player.AddLightning(10);
            if (i == 3) {
                // Wraps the index around the server list, so with 3 servers index 2 goes back to
                // 0. Reloading the scene makes Start reconnect to the new server.
                SaveData.server_name_index++;
                SaveData.server_name_index %= ServerConnection.servers.Count;
                Application.LoadLevel(Application.loadedLevelName);
            }
        });
    }

    public void scene_menu() {
        var ms = new List(new object[] { "RELOAD", "AutoLogin", "ALL UNITS", "" });
        this.draw_menu(0, 0.08f, ms, delegate(object i) {
            // Entry 0 reloads this scene and entry 2 unlocks every unit. Any other index loads the
            // scene named by that entry's text.
            if (RuntimeServices.EqualityOperator(i, 0)) Application.LoadLevel(Application.loadedLevelName);
            else if (RuntimeServices.EqualityOperator(i, 2)) enable_unit_all();
            else Application.LoadLevel(ms[(int)i] as string);
        });
    }

    public void debug_menu() {
        string language    = PlatformStatus.CurrentLanguage();
        string countryCode = PlatformStatus.CountryCode();

        var ms = new List(new object[] {
                "STAGE(" + Player.stage + ")++",
                "STAGE(" + Player.stage + ")--",
                "",
                language + "-" + countryCode,
        });
        this.draw_menu(0, 0.16f, ms, delegate(object i) {
            if (RuntimeServices.EqualityOperator(i, 0) || RuntimeServices.EqualityOperator(i, 1)) {
                int stage = Player.stage;
                if (RuntimeServices.EqualityOperator(i, 0)) stage++;
                else        stage--;
                // Adding the stage count before the modulo keeps the result non-negative. With 10
                // stages, stage 0 minus 1 gives -1 + 10 = 9, and 9 % 10 = 9.
                stage += GameEnv.masterStages.Count;
                stage %= GameEnv.masterStages.Count;
                Player.ResetStage(stage);
            }
        });
    }

    public void unit_menu() {
        var ms = new List(new object[] {
                "ceto",
                "chimera",
                "minotaur",
                ""
        });
        this.draw_menu(0, 0.24f, ms, delegate(int i) {
            if (i <= 3) {
                string n = ms[i] as string;
                Player.PlaceUnit(i, n);
            }
        });
    }

    public void lang0_menu() {
        var ms = new List(new object[] { "ja", "en", "fr", "es" });
        this.draw_menu(0, 0.32f, ms, delegate(object i) {
            // The tapped index picks a language code, which is stored as the debug language
            // override.
            string lstr = ms[RuntimeServices.UnboxInt32(i)] as string;
            Player.debugCurrentLanguage = lstr;
        });
    }

    public void lang1_menu() {
        var ms = new List(new object[] { "de", "it", "ko", "zh-Hans" });
        this.draw_menu(0, 0.39999998f, ms, delegate(object i) {
            string lstr = ms[RuntimeServices.UnboxInt32(i)] as string;
            Player.debugCurrentLanguage = lstr;
        });
    }

    public void lang2_menu() {
        var ms = new List(new object[] { "xxx" });
        this.draw_menu(0, 0.48f, ms, delegate(object i) {
            string lstr = ms[RuntimeServices.UnboxInt32(i)] as string;
            Player.debugCurrentLanguage = lstr;
        });
    }

    public void enable_unit_all() {
        // Initializes the player's record for every unit key in the master data.
        foreach (string key in GameEnv.masterUnits.Keys) {
            Player.InitUnit(key);
        }
    }
}
