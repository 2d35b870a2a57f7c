// Stand-in for the Unity engine (not the engine itself): Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, the player loop, coroutines and Invoke. Written from what the game's
// scripts call; no rendering, audio or physics simulation.
//
// Host API (stand-in only, not Unity's):
//   EngineLoop.Step(seconds), Frame(), Reset(), InFrame      - drive the loop (0.02 s frames)
//   SceneManagement.SceneManager.Register(name, build)      - scene builders (LoadScene runs them)
//   Resources.Register(path, build)                         - prefab builders (Resources.Load)
//   PhysicsMessages.Trigger(a, b, enter), Collide(a, b)     - trigger / collision messages
//   PlayerPrefs.Reload(), Application.LastOpenedURL, settable SystemInfo values, Animator.Triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NonSerialized] internal int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        string _name = "";

        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().FullName})";

        internal virtual Object CloneAsset()
        {
            var c = (Object)MemberwiseClone();
            c.id = ++lastId; c.destroyed = false; c.name = name + "(Clone)";
            return c;
        }

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, null, false, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        /// <summary>Takes effect at the end of the frame (or after t seconds of scaled time).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!Dead(obj)) EngineLoop.destroys.Add((obj, EngineLoop.time + t));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            // A child object passed here marks its whole root as kept. Unity applies
            // DontDestroyOnLoad only to a root object, or to a component on one, and only logs a
            // warning for a child.
            if (!Dead(g)) g.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Live(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Live(typeof(T)).Cast<T>().ToArray();

        // On active scene objects (never assets), in hierarchy order.
        static IEnumerable<Object> Live(Type type)
        {
            foreach (var g in EngineLoop.SceneObjects(true))
            {
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.comps.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
    }

    /// <summary>
    /// Only Self is defined here. Unity also has World, with the value 0, which Rotate's else
    /// branch would handle as world space.
    /// </summary>
    public enum Space { Self = 1 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal Transform tr;
        [NonSerialized] internal bool selfActive = true, isAsset, keep;

        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = EngineLoop.BuildingAsset;
            tr = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
            if (!isAsset) EngineLoop.roots.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (tr.parent is null || tr.parent.go.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was && !activeInHierarchy) EngineLoop.Deactivate(this);
            else if (!was && activeInHierarchy) EngineLoop.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform)) SwapTransform(new RectTransform());
                return tr;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour mb) EngineLoop.scripts.Add(mb);
            if (!isAsset && !EngineLoop.Building && activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        // Unity UI objects carry a RectTransform as their transform: replace the Transform in place.
        internal void SwapTransform(Transform n)
        {
            var o = tr;
            n.go = this; n.localPosition = o.localPosition; n.localRotation = o.localRotation; n.localScale = o.localScale;
            n.parent_ = o.parent_; n.children.AddRange(o.children);
            foreach (var ch in n.children) ch.parent_ = n;
            if (o.parent_ is not null) o.parent_.children[o.parent_.children.IndexOf(o)] = n;
            comps[comps.IndexOf(o)] = n;
            tr = n; o.destroyed = true;
        }

        public Component GetComponent(Type type) => comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => comps.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

        public Component GetComponentInChildren(Type type, bool includeInactive = false) => InChildren(type, includeInactive).FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public Component GetComponentInParent(Type type, bool includeInactive = false) => InParents(type, includeInactive).FirstOrDefault();
        public T GetComponentInParent<T>(bool includeInactive = false) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in comps.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            foreach (var ch in tr.children.ToArray())
                foreach (var c in ch.go.InChildren(type, includeInactive)) yield return c;
        }
        IEnumerable<Component> InParents(Type type, bool includeInactive)
        {
            for (var t = tr; t is not null; t = t.parent)
                if (includeInactive || t.go.activeInHierarchy)
                    foreach (var c in t.go.comps.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
        }

        /// <summary>Active scene object by name anywhere, or by path "a/b" (a: any active object, "/a": a root).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            var candidates = rooted ? EngineLoop.roots.Where(r => r.activeInHierarchy) : EngineLoop.SceneObjects(true);
            foreach (var g in candidates.ToArray())
            {
                if (g.name != parts[0]) continue;
                if (parts.Length == 1) return g;
                var t = g.tr.Find(parts[1]);
                if (t is not null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        /// <summary>An undefined tag throws, as Unity's does; no tag is defined under an empty name.</summary>
        public static GameObject FindWithTag(string tag) => tag == "" ? throw new ArgumentException("Tag:  is not defined.")
            : EngineLoop.SceneObjects(true).FirstOrDefault(g => g.tag == tag);
        /// <summary>
        /// Like FindWithTag, this gives null for any non-empty tag that no active object carries,
        /// whether or not the tag is defined. Unity throws for every tag missing from its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, live, started;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go is null ? base.name : go.name; set { if (go is null) base.name = value; else go.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour mb) EngineLoop.EnabledChanged(mb); }
        }
        public bool isActiveAndEnabled => _enabled && go.activeInHierarchy;
    }

    /// <summary>Script base. Messages (Awake, Start, Update, ...) are found by reflection, private ones too.</summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine);

        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add(new EngineLoop.Inv { owner = this, method = methodName, due = EngineLoop.time + time, rate = -1 });
        public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;

        internal void Finish() { done = true; EngineLoop.routines.Remove(this); }

        internal bool Ready => wait switch
        {
            WaitForEndOfFrame => false,
            WaitForSeconds => EngineLoop.time + EngineLoop.Eps >= until,
            Coroutine c => c.done,
            _ => true,
        } && frame < Time.frameCount;

        // Runs until the next yield that waits, or to the end.
        internal void Advance()
        {
            while (stack.Count > 0 && !done)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                wait = y; frame = Time.frameCount;
                if (y is WaitForSeconds w) until = EngineLoop.time + w.seconds;
                return;
            }
            Finish();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 localPos, localScl = Vector3.one;
        internal Quaternion localRot = Quaternion.identity;
        [NonSerialized] internal Transform parent_;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            get => parent_ is null ? localPos : parent_.TransformPoint(localPos);
            set => localPos = parent_ is null ? value : parent_.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent_ is null ? localRot : parent_.rotation * localRot;
            set => localRot = parent_ is null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parent_ is null ? localScl : Vector3.Scale(parent_.lossyScale, localScl);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        // Points scale then rotate then move (exact for uniform scale; shear is not modelled).
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Vector3.Scale(Inv(lossyScale), Quaternion.Inverse(rotation) * (p - position));
        static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);

        public Transform parent { get => parent_; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parent_ is not null) t = t.parent_; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here. Unity's SetSiblingIndex also moves a root within
            // the scene's hierarchy order.
            if (parent_ is null) return;
            parent_.children.Remove(this);
            parent_.children.Insert(Math.Clamp(index, 0, parent_.children.Count), this);
        }
        public bool IsChildOf(Transform p) { for (var t = this; t is not null; t = t.parent_) if (t == p) return true; return false; }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is not null && p.destroyed) p = null;
            if (ReferenceEquals(p, parent_)) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            if (parent_ is not null) parent_.children.Remove(this); else EngineLoop.roots.Remove(go);
            parent_ = p;
            if (p is not null) p.children.Add(this); else if (!go.isAsset) EngineLoop.roots.Add(go);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p is null ? Vector3.one : p.lossyScale;
                localScl = Vector3.Scale(ws, Inv(ps));
            }
            if (was && !go.activeInHierarchy) EngineLoop.Deactivate(go);
            else if (!was && go.activeInHierarchy) EngineLoop.Activate(go);
        }

        /// <summary>Direct children by name path "a/b", inactive ones included.</summary>
        public Transform Find(string path)
        {
            var parts = path.Split('/');
            Transform Walk(Transform t, int i)
            {
                if (i == parts.Length) return t;
                if (parts[i].Length == 0) return Walk(t, i + 1);
                foreach (var c in t.children)
                    if (c.go.name == parts[i] && Walk(c, i + 1) is Transform r) return r;
                return null;
            }
            return Walk(this, 0);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRot = localRot * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    /// <summary>
    /// The player loop (stand-in only). A frame is 0.02 s of real time; per frame: pending Starts,
    /// FixedUpdate (when timeScale > 0), Update, coroutines, Invokes, LateUpdate, UI cross-fades,
    /// WaitForEndOfFrame coroutines, deferred Destroy, pending scene load.
    /// </summary>
    public static class EngineLoop
    {
        public const float FrameTime = 0.02f;
        internal const double Eps = 1e-4;
        internal static double time, unscaledTime;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Stack<bool> builds = new Stack<bool>();
        internal static string pendingScene;

        internal class Inv { public MonoBehaviour owner; public string method; public double due, rate; }

        public static bool InFrame { get; private set; }
        internal static bool Building => builds.Count > 0;
        internal static bool BuildingAsset => builds.Count > 0 && builds.Peek();

        /// <summary>Runs Math.Max(1, round(seconds / 0.02)) frames.</summary>
        public static void Step(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            if (InFrame) throw new InvalidOperationException("EngineLoop.Frame called inside a frame");
            InFrame = true;
            try
            {
                Time.frameCount++;
                Time.deltaTime = FrameTime * Time.timeScale;
                time += Time.deltaTime; unscaledTime += FrameTime;

                foreach (var mb in Snapshot()) if (!mb.started) { mb.started = true; Send(mb, "Start"); }
                // FixedUpdate runs exactly once in every frame while timeScale is above 0,
                // whatever Time.fixedDeltaTime holds. Unity runs it once per fixedDeltaTime of
                // scaled time. With both steps at 0.02 s and timeScale 0.5, Unity would run it
                // only every second frame.
                if (Time.timeScale > 0) { Phase("FixedUpdate"); Physics.BreakJoints(); }
                Phase("Update");
                foreach (var c in routines.ToArray())
                {
                    if (c.done) continue;
                    if (c.owner.destroyed || !c.owner.go.activeInHierarchy) c.Finish();
                    else if (c.Ready) c.Advance();
                }
                RunInvokes();
                Phase("LateUpdate");
                UI.Graphic.AdvanceFades();
                foreach (var c in routines.ToArray())
                    if (!c.done && c.wait is WaitForEndOfFrame && !c.owner.destroyed) c.Advance();
                foreach (var d in destroys.ToArray())
                    if (time + Eps >= d.due) { destroys.Remove(d); DestroyNow(d.obj); }
                scripts.RemoveAll(s => s.destroyed);
                if (pendingScene != null) { var s = pendingScene; pendingScene = null; SceneManagement.SceneManager.LoadNow(s); }
            }
            finally { InFrame = false; }
        }

        /// <summary>
        /// Destroys every object (DontDestroyOnLoad ones too, with OnDisable/OnDestroy), clears pending
        /// invokes, coroutines, destroys, scene load, prefab cache, fades and Application.LastOpenedURL;
        /// Time back to 0 with timeScale 1. Registered scene and prefab builders stay.
        /// </summary>
        public static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r);
            foreach (var r in roots.ToArray()) r.destroyed = true;   // made by OnDestroy handlers
            roots.Clear(); scripts.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); builds.Clear();
            pendingScene = null;
            Resources.ClearCache();
            UI.Graphic.fades.Clear();
            SceneManagement.SceneManager.active = new SceneManagement.Scene("");
            time = unscaledTime = 0;
            Time.timeScale = 1; Time.frameCount = 0; Time.deltaTime = FrameTime;
            Time.fixedDeltaTime = FrameTime;
            Application.LastOpenedURL = null;
        }

        static MonoBehaviour[] Snapshot() => scripts.Where(s => !s.destroyed && s.live).ToArray();

        static void Phase(string message)
        {
            foreach (var mb in Snapshot()) if (mb.started && mb.live && !mb.destroyed) Send(mb, message);
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                for (int n = 0; n < 1000 && time + Eps >= i.due && invokes.Contains(i); n++)
                {
                    if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                    if (!Send(i.owner, i.method, null, false))
                        Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
                    if (i.owner.destroyed) invokes.Remove(i);
                }
            }
        }

        /// <summary>Runs build with Awake held (asset: its objects are prefab assets); activates the scene when the outer build ends.</summary>
        internal static void Build(Action build, bool asset)
        {
            builds.Push(asset);
            try { build(); }
            finally { builds.Pop(); }
            if (builds.Count == 0) foreach (var r in roots.ToArray()) ActivateTree(r);
        }

        internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
        {
            IEnumerable<GameObject> Walk(GameObject g)
            {
                if (g.destroyed || (activeOnly && !g.selfActive)) yield break;
                yield return g;
                foreach (var c in g.tr.children.ToArray()) foreach (var x in Walk(c.go)) yield return x;
            }
            return roots.ToArray().SelectMany(Walk);
        }

        // ---- activation ----
        internal static void Activate(GameObject g) { if (!g.isAsset && !Building) ActivateTree(g); }

        static void ActivateTree(GameObject g)
        {
            if (g.destroyed || g.isAsset || !g.activeInHierarchy) return;
            foreach (var c in g.comps.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (!c.destroyed && ReferenceEquals(c.go, g)) Wake(c);
            }
            foreach (var ch in g.tr.children.ToArray()) ActivateTree(ch.go);
        }

        // Awake once, then OnEnable if enabled.
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) { c.awoken = true; return; }
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.live && !mb.destroyed && mb.go.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb)
                {
                    foreach (var r in routines.Where(r => r.owner == (object)mb).ToArray()) r.Finish();
                    if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
                }
            foreach (var ch in g.tr.children.ToArray()) Deactivate(ch.go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.enabled && mb.awoken && !mb.live && mb.go.activeInHierarchy && !mb.go.isAsset) { mb.live = true; Send(mb, "OnEnable"); }
            else if (!mb.enabled && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                DestroyTree(g);
                if (g.tr.parent_ is not null) g.tr.parent_.children.Remove(g.tr);
                roots.Remove(g);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) EndScript(mb, true);
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
            {
                if (c is MonoBehaviour mb) EndScript(mb, false);
                c.destroyed = true;
            }
            foreach (var ch in g.tr.children.ToArray()) DestroyTree(ch.go);
            g.destroyed = true;
        }

        static void EndScript(MonoBehaviour mb, bool disable)
        {
            if (disable && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
            mb.live = false;
            foreach (var r in routines.Where(r => r.owner == (object)mb).ToArray()) r.Finish();
            if (mb.awoken) Send(mb, "OnDestroy");
            invokes.RemoveAll(i => i.owner == (object)mb);
        }

        // ---- coroutines and messages ----
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine is null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogWarning($"Coroutine couldn't be started because the game object '{mb.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb };
            c.stack.Push(routine);
            routines.Add(c);
            c.Advance();   // synchronously up to the first yield, as Unity does
            return c;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Instance method by name (private ones and base classes too) taking argc parameters (or none when argc is 1).</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (int pass = 0; pass < 2 && m is null; pass++)
                for (var t = type; t != null && t != typeof(MonoBehaviour) && m is null; t = t.BaseType)
                    m = t.GetMethods(F).FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition
                        && x.GetParameters().Length == (pass == 0 ? argc : 0));
            return methods[(type, name, argc)] = m;
        }

        /// <summary>Calls a script message; an IEnumerator result runs as a coroutine. Exceptions are logged, as Unity does.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(mb.GetType(), name, hasArg ? 1 : 0);
            if (m is null) return false;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && mb.go.activeInHierarchy) StartRoutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null) return original.CloneAsset();

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(src, map);
            foreach (var kv in map.ToArray())
                if (kv.Key is Component c) CopyFields(c, kv.Value, map, 0);
            clone.name = src.name + "(Clone)";
            var t = clone.tr;
            if (parent is null) { t.localPosition = src.tr.position; t.localRotation = src.tr.rotation; }
            else
            {
                t.SetParent(parent, false);
                if (worldSpace) { t.position = src.tr.position; t.rotation = src.tr.rotation; }
            }
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
            EngineLoop.Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.tr is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
            map[src] = g; map[src.tr] = g.tr;
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g; g.comps.Add(n);
                if (n is MonoBehaviour mb) EngineLoop.scripts.Add(mb);
                map[c] = n;
            }
            foreach (var ch in src.tr.children)
            {
                var cg = CloneTree(ch.go, map);
                EngineLoop.roots.Remove(cg);
                cg.tr.parent_ = g.tr; g.tr.children.Add(cg.tr);
            }
            return g;
        }

        static readonly Assembly Engine = typeof(Object).Assembly;

        // Engine stand-in types: every field not [NonSerialized]. Game types: the fields Unity serializes.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (t.Assembly != Engine && !(Serialized(f) && Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Copy(f.GetValue(src), map, depth, t.Assembly == Engine));
                }
        }

        static bool Serialized(FieldInfo f) => !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            return t.Assembly == Engine || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth, bool engine)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(x =>
                        x.Target is Object to && map.TryGetValue(to, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray());
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth, engine), i);
                    return na;
            }
            var type = v.GetType();
            if (type.IsValueType || depth > 8) return v;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var x in (IList)v) nl.Add(Copy(x, map, depth, engine));
                return nl;
            }
            if (v is ICollection) return engine ? Activator.CreateInstance(type, v) : v;   // engine's own sets and maps
            object n;
            try { n = Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
            CopyFields(v, n, map, depth + 1);
            return n;
        }
    }
}
