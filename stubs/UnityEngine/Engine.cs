// Stand-in for the Unity engine: the frame loop (Engine, the host's side), coroutines, Time,
// Application, PlayerPrefs, Screen and the settings the scripts touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Frames here run as fixed, equal ticks. Each Step advances Time.time by fixedDeltaTime times
    /// timeScale, and FixedUpdate runs exactly once per frame while timeScale is above zero. Unity
    /// instead measures real frame time and runs FixedUpdate zero or more times per frame to catch
    /// up. Coroutines resume in one pass after Update, whatever they yield.
    /// </summary>
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float waitUntil;
        internal bool done;
    }

    /// <summary>What OnGUI drew in a frame: texture or text, screen rect, alpha.</summary>
    public struct GuiDraw
    {
        public string what, kind, owner;
        public Rect rect;
        public float alpha;
        public int depth;
        public override string ToString() => $"{kind} {what} {rect} alpha {alpha:F2} ({owner})";
    }

    /// <summary>The host's side of the engine: scene builders, the frame loop, input, logs.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<string> log = new List<string>();
        internal static readonly List<string> sounds = new List<string>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building;
        internal static string pendingLoad;

        /// <summary>Scene builders by scene name; the host registers them.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string LoadedLevel { get; internal set; } = "";
        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }
        public static List<GuiDraw> LastGui { get; private set; } = new List<GuiDraw>();
        internal static List<GuiDraw> gui = new List<GuiDraw>();
        public static List<string> Log => log;
        public static List<string> Sounds => sounds;

        internal static IEnumerable<GameObject> Live() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

        /// <summary>Clears the scene and builds the named one; false when no builder has it.</summary>
        public static bool Load(string name)
        {
            if (!Scenes.TryGetValue(name, out var build))
            {
                Debug.Log($"Level '{name}' (or index) couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            foreach (var g in objects.ToList()) DestroyNow(g);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); contacts.Clear();
            LoadedLevel = name;
            QuitRequested = false;
            // Awake is held back until the builder has set every object and field, as a scene load does.
            building = true;
            try { build(); }
            finally { building = false; }
            var awake = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var c in awake) Awaken(c);
            return true;
        }

        /// <summary>A prefab: an object kept out of the scene that Instantiate clones.</summary>
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name) { prefab = true };
            objects.Remove(g);
            return g;
        }

        internal static void Awaken(Component c)
        {
            if (c.go.prefab) return;
            if (building) { pendingAwake.Add(c); return; }
            c.OnAwake();
            // Only Awake is sent here. OnEnable is never sent, although Unity calls it right after
            // Awake on an active object.
            if (c is MonoBehaviour mb) Call(mb, "Awake");
        }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

        internal static MethodInfo Method(Type t, string name, int args)
        {
            if (methods.TryGetValue((t, name, args), out var m)) return m;
            for (var type = t; type != null && m == null; type = type.BaseType)
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(t, name, args)] = m;
        }

        /// <summary>Calls a message method if the script has one; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Method(mb.GetType(), name, args.Length);
            if (m == null && args.Length > 0 && (m = Method(mb.GetType(), name, 0)) != null) args = new object[0];
            if (m == null) return;
            object r;
            try { r = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Fault(e.InnerException, mb, name); return; }
            if (r is IEnumerator e2) StartCoroutine(mb, e2);
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        static void Fault(Exception e, MonoBehaviour mb, string method) =>
            Debug.Log($"{e.GetType().Name}: {e.Message} ({mb.GetType().Name}.{method})");

        /// <summary>Sends a message to every script on the object, as Unity's messages do.</summary>
        public static void Send(GameObject go, string name, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Call(mb, name, args);
        }

        static readonly List<(GameObject who, Collider trigger)> contacts = new List<(GameObject, Collider)>();

        /// <summary>An object reaches another: trigger messages to the scripts of both for a trigger
        /// (then OnTriggerStay each frame until Exit); for a solid one a controller hit to the mover's
        /// scripts and a collision to the other's.</summary>
        public static void Enter(GameObject who, GameObject obj)
        {
            Collider c = obj.collider, own = who.collider;
            if (c.isTrigger)
            {
                contacts.Add((who, c));
                Send(obj, "OnTriggerEnter", own);
                Send(who, "OnTriggerEnter", c);
                return;
            }
            var dir = obj.transform.position - who.transform.position;
            dir.y = 0;
            Send(who, "OnControllerColliderHit", new ControllerColliderHit(own as CharacterController, c, dir.normalized));
            Send(obj, "OnCollisionEnter", new Collision(own));
        }

        public static void Exit(GameObject who, GameObject obj)
        {
            contacts.RemoveAll(x => x.who == who && x.trigger == obj.collider);
            Send(obj, "OnTriggerExit", who.collider);
            Send(who, "OnTriggerExit", obj.collider);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (co.routine.MoveNext())
                {
                    // Only WaitForSeconds is timed here. Any other yield, including
                    // WaitForFixedUpdate, WaitForEndOfFrame or a nested Coroutine, resumes on the
                    // next frame's pass. In Unity, a nested coroutine makes the caller wait until
                    // it finishes.
                    if (co.routine.Current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception x) { Fault(x, co.owner, co.routine.GetType().Name); }
            co.done = true;
        }

        static bool Alive(MonoBehaviour mb) => !mb.destroyed && !mb.go.destroyed && mb.go.activeInHierarchy;

        /// <summary>Unity's Script Execution Order: scripts with a lower number run first (default 0).</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(mb => !mb.destroyed && mb.enabled)
                .OrderBy(mb => ExecutionOrder.TryGetValue(mb.GetType(), out var n) ? n : 0).ToList();

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines and invokes, OnGUI, then destroys and loads.</summary>
        public static void Step()
        {
            Input.BeginFrame();
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var mb in Scripts())
                if (!mb.started && Alive(mb) && mb.enabled) { mb.started = true; Call(mb, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (var mb in Scripts()) if (Alive(mb) && mb.enabled) Call(mb, "FixedUpdate");
                foreach (var rb in objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                    rb.Integrate(Time.fixedDeltaTime * Time.timeScale);
            }
            contacts.RemoveAll(x => !x.who || !x.trigger);
            foreach (var (who, trigger) in contacts.ToList())
            {
                Send(trigger.gameObject, "OnTriggerStay", who.collider);
                Send(who, "OnTriggerStay", trigger);
            }
            foreach (var mb in Scripts()) if (Alive(mb) && mb.enabled && mb.started) Call(mb, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (!Alive(co.owner)) { co.done = true; continue; }
                if (Time.time < co.waitUntil) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (Alive(inv.mb)) Call(inv.mb, inv.method);
            }
            foreach (var mb in Scripts()) if (Alive(mb) && mb.enabled) Call(mb, "LateUpdate");
            gui = new List<GuiDraw>();
            foreach (var mb in Scripts())
                if (Alive(mb) && mb.enabled && Method(mb.GetType(), "OnGUI", 0) != null)
                {
                    GUI.Reset(mb.GetType().Name);
                    Call(mb, "OnGUI");
                }
            LastGui = gui;
            foreach (var g in objects.ToList())
                foreach (var c in g.components.ToList()) (c as Animation)?.Advance(Time.deltaTime);
            foreach (var d in destroyQueue.Where(d => d.time <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            FrameCount++;
            if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; Load(n); }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in g.components.ToList()) DestroyNow(c);
                g.destroyed = true;
                g.transform.parent_?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                // OnDestroy goes only to scripts that have run Start, and OnDisable is never sent.
                // Unity sends OnDisable and then OnDestroy to any script whose object was once
                // active, whether or not Start ran.
                if (c is MonoBehaviour mb && mb.started) Call(mb, "OnDestroy");
                c.destroyed = true;
                if (!(c is Transform)) c.go.components.Remove(c);
                coroutines.RemoveAll(x => x.owner == c);
            }
            else o.destroyed = true;
        }

        /// <summary>Clones a hierarchy for Instantiate; the map takes each original to its clone.</summary>
        internal static GameObject Clone(GameObject go, Transform parent, Dictionary<object, object> map)
        {
            var clone = new GameObject(go.name) { tag = go.tag, layer = go.layer, activeSelf_ = go.activeSelf_ };
            map[go] = clone;
            map[go.transform] = clone.transform;
            var t = clone.transform;
            t.parent_ = parent; parent?.children.Add(t);
            t.localPosition = go.transform.localPosition;
            t.localRotation = go.transform.localRotation;
            t.localScale = go.transform.localScale;
            foreach (var c in go.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in go.transform.children) Clone(child.gameObject, t, map);
            return clone;
        }

        /// <summary>Copies field values, pointing references inside the cloned hierarchy at their clones.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(from);
                    f.SetValue(to, v != null && map.TryGetValue(v, out var mapped) ? mapped : v);
                }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            to.CopyFrom(from);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 60;
        /// <summary>
        /// Here it defaults to 1/60. Unity's default fixed timestep is 0.02.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 1f / 60;
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        /// <summary>
        /// This is stored only. Frames advance only when the host calls Step, so it has no effect
        /// here.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static void LoadLevel(string name)
        {
            if (Engine.Scenes.ContainsKey(name)) Engine.pendingLoad = name;
            else Engine.Load(name);
        }
        /// <summary>
        /// This only sets a flag for the host to read, and frames keep running until the host stops
        /// calling Step.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>Kept in memory and written to the file the host names.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>The host's side: where the preferences live between runs.</summary>
        public static void UseFile(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var p = line.Split('\t');
                if (p.Length < 3) continue;
                values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                    : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
        }

        public static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(kv =>
                $"{kv.Key}\t{(kv.Value is int ? "i" : kv.Value is float ? "f" : "s")}\t{Convert.ToString(kv.Value, CultureInfo.InvariantCulture)}"));
        }

        /// <summary>
        /// Every Set writes the whole file at once. Unity writes its preferences only on Save or on
        /// quitting.
        /// </summary>
        static void Set(string key, object v) { values[key] = v; Save(); }
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int d = 0) => values.TryGetValue(key, out var v) && v is int i ? i : d;
        public static float GetFloat(string key, float d = 0) => values.TryGetValue(key, out var v) && v is float f ? f : d;
        public static string GetString(string key, string d = "") => values.TryGetValue(key, out var v) && v is string s ? s : d;
        public static IEnumerable<KeyValuePair<string, object>> All => values;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool showCursor { get; set; } = true;
        public static bool fullScreen { get; set; }
        public static Resolution[] resolutions =>
            new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
        /// <summary>
        /// The new size applies at once here. In Unity a resolution switch takes effect when the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
        static int level;
        /// <summary>
        /// Only the index is recorded. Unlike Unity, switching the level here leaves vSyncCount and
        /// antiAliasing unchanged.
        /// </summary>
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
    }
}
