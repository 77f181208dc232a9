/*
 * Stand-in for the Unity engine's player loop, driven by the host program: scenes built in code and
 * registered by name, prefabs built in code and registered by resource path, and a frame that
 * advances Time by 1/60 s, runs Awake, Start, Update and OnGUI, due Invokes, Destroy and a pending
 * LoadLevel. Replies that scripts await come back on the frame loop, as in Unity.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine {
    public static class Engine {
        internal class Invocation { public MonoBehaviour target; public string method; public float time; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pending_level;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly FrameContext context = new FrameContext();
        /// <summary>Scripts added while a scene or a clone is built wait here for their Awake.</summary>
        static List<Component> awaiting;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys every object and builds the scene at once.</summary>
        public static void Load(string name) {
            if (!scenes.ContainsKey(name)) { Debug.Log("Scene '" + name + "' couldn't be loaded"); return; }
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            invokes.Clear();
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevelName = name;
            Build(() => scenes[name]());
        }

        /// <summary>Builds a prefab: its objects stay out of the scene and its scripts wake only in clones.</summary>
        public static GameObject MakePrefab(Func<GameObject> build) {
            List<Component> outer = awaiting;
            int first = objects.Count;
            awaiting = new List<Component>();
            GameObject prefab = build();
            objects.RemoveRange(first, objects.Count - first);
            awaiting = outer;
            return prefab;
        }

        public static void Frame() {
            SynchronizationContext.SetSynchronizationContext(context);
            Time.deltaTime = 1f / 60;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            context.Run();
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray()) {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m && m.enabled) live.Add(m);
            }
            foreach (MonoBehaviour m in live) if (!m.started && running(m)) { m.started = true; Call(m, "Start", new object[0]); }
            foreach (MonoBehaviour m in live) if (running(m)) Call(m, "Update", new object[0]);
            GUI.seen = 0;
            foreach (MonoBehaviour m in live) if (running(m)) Call(m, "OnGUI", new object[0]);
            GUI.click_label = null;
            foreach (Invocation i in invokes.FindAll(i => i.time <= Time.time)) {
                invokes.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method, new object[0]);
            }
            foreach (Object o in destroying.ToArray()) destroy(o);
            destroying.Clear();
            foreach (string file in Application.captures) File.WriteAllBytes(Path.Combine(Application.persistentDataPath, file), Texture2D.BlankPng);
            Application.captures.Clear();
            Input.was_held = Input.held;
            if (pending_level != null) { string name = pending_level; pending_level = null; Load(name); }
        }

        /// <summary>The scene's objects that have no parent, active or not.</summary>
        public static GameObject[] RootObjects() { return objects.FindAll(g => g.transform.parent == null).ToArray(); }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Sends OnApplicationPause to every script, as the device does when the app is left or resumed.</summary>
        public static void Pause(bool paused) {
            foreach (GameObject go in objects.ToArray()) go.SendMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>The host's GUI click: the nth GUI.Button of that label drawn in the next frame returns true.</summary>
        public static void ClickGUI(string label, int nth = 0) { GUI.click_label = label; GUI.click_nth = nth; }

        /// <summary>The host's mouse or finger: held down or not, at a screen point (y up, as Input.mousePosition).</summary>
        public static void SetMouse(bool down, Vector3 position) { Input.held = down; Input.mousePosition = position; }

        static bool running(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

        internal static void Build(Action build) {
            List<Component> outer = awaiting;
            List<Component> woken = awaiting = new List<Component>();
            try { build(); } finally { awaiting = outer; }
            foreach (Component c in woken) Awake(c);
        }

        internal static void Awake(Component c) {
            if (awaiting != null) awaiting.Add(c);
            else if (c is MonoBehaviour) Call(c, "Awake", new object[0]);
        }

        internal static GameObject Clone(GameObject source, Transform parent) {
            GameObject go = null;
            Build(() => go = copy(source, parent));
            return go;
        }

        static GameObject copy(GameObject source, Transform parent) {
            GameObject go = new GameObject(source.name) { layer = source.layer };
            go.SetActive(source.activeSelf);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.parent = parent;
            foreach (Component c in source.components) {
                Component k = (Component)c.Copy();
                k.gameObject = go;
                go.components.Add(k);
                Awake(k);
            }
            foreach (Transform child in source.transform) copy(child.gameObject, go.transform);
            return go;
        }

        static void destroy(Object o) {
            if (o is GameObject go) {
                foreach (Transform child in go.transform) destroy(child.gameObject);
                go.transform.parent = null;
                objects.Remove(go);
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            } else if (o is Component c) {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        /// <summary>Calls a method of that name on the script, public or not; false when it has none.</summary>
        internal static bool Call(object target, string name, object[] args) {
            MethodInfo m = find(target.GetType(), name, args.Length) ?? (args.Length == 1 ? find(target.GetType(), name, 0) : null);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) {
                values[i] = args[i] is string s && ps[i].ParameterType != typeof(string) ? Convert.ChangeType(s, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : args[i];
            }
            try { m.Invoke(target, values); } catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        static MethodInfo find(Type type, string name, int count) {
            string key = type.FullName + ":" + name + ":" + count;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name == name && m.GetParameters().Length == count && !m.IsGenericMethod) { found = m; break; }
                }
            }
            return methods[key] = found;
        }

        /// <summary>Queues what awaited code posts back and runs it on the frame loop.</summary>
        sealed class FrameContext : SynchronizationContext {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) { posted.Enqueue((d, state)); }
            internal void Run() { while (posted.TryDequeue(out var p)) p.Item1(p.Item2); }
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; } = 1f / 60;
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Application {
        internal static readonly List<string> captures = new List<string>();
        public static string loadedLevelName { get; internal set; }
        /// <summary>Set by the host; Unity gives each app its own folder.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadLevel(string name) { Engine.pending_level = name; }
        /// <summary>No renderer: writes a blank PNG under persistentDataPath at the end of the frame.</summary>
        public static void CaptureScreenshot(string filename) { captures.Add(filename); }
        /// <summary>No browser: prints the address.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Resources {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The host's prefab, built once and cloned by Instantiate.</summary>
        public static void Register(string path, Func<GameObject> build) { prefabs[path] = Engine.MakePrefab(build); }

        /// <summary>A registered prefab, or Resources/path.png as a Texture and .wav as an AudioClip; null when none.</summary>
        public static Object Load(string path) {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".png")) return new Texture2D { name = name };
            if (File.Exists(file + ".wav")) return new AudioClip { name = name };
            return null;
        }
    }

    public static class Input {
        internal static bool held, was_held;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return held && !was_held; }
        public static bool GetMouseButtonUp(int button) { return !held && was_held; }
    }

    public static class GUI {
        internal static string click_label;
        internal static int click_nth, seen;
        /// <summary>True for the button that the host clicked; nothing is drawn.</summary>
        public static bool Button(Rect position, string text) { return text == click_label && seen++ == click_nth; }
    }

    public static class Debug {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class SystemInfo {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    /// <summary>Kept as JSON in a file under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs {
        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static string read_file;
        static Dictionary<string, string> values;
        /// <summary>Reads the file once for each persistentDataPath, as the scripts look keys up every frame.</summary>
        static Dictionary<string, string> read() {
            if (read_file != file) {
                read_file = file;
                values = File.Exists(file) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return values;
        }
        public static string GetString(string key, string defaultValue) { return read().TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) {
            Dictionary<string, string> all = read();
            all[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(all));
        }
        public static int GetInt(string key, int defaultValue) { return int.Parse(GetString(key, defaultValue.ToString())); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void DeleteAll() {
            read().Clear();
            if (File.Exists(file)) File.Delete(file);
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture {
        /// <summary>A 1x1 transparent PNG, the stand-in's picture of any screen.</summary>
        internal static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour {
        /// <summary>No sound device: prints the clip's name.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("sound: " + clip.name); }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class AnimationCurve { }

    public class Material {
        public Color color = Color.white;
    }
}
