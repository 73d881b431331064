// The stand-in engine's player loop: object registry, Unity's lifecycle order, timers (Invoke,
// delayed Destroy, animation events), coroutines, end-of-frame destruction, copying for
// Instantiate and scene loading. Not part of Unity's API: the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer { public Object owner; public float due; public bool realtime; public Action action; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static int loading;

        public const float FrameStep = 0.02f;
        public static int FrameCount { get; private set; }
        public static string SceneName { get; private set; }
        public static int Loads { get; private set; }
        // The world object under the pointer (a sphere), set by the host's input.
        public static GameObject Hovered;
        public static Action<string> Log = Console.WriteLine;
        // The exceptions the game's callbacks threw, logged and passed over as Unity does.
        public static readonly List<string> Errors = new List<string>();

        internal static void Report(Exception e)
        {
            var frame = new System.Diagnostics.StackTrace(e, true).GetFrames().FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly.GetName().Name == "Game");
            string where = frame == null ? "" : " at " + frame.GetMethod().DeclaringType.Name + "." + frame.GetMethod().Name + (frame.GetFileLineNumber() > 0 ? ":" + frame.GetFileLineNumber() : "");
            Errors.Add(e.GetType().Name + ": " + e.Message + where);
            Log("[error] " + Errors[Errors.Count - 1]);
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed && !o.IsAsset).ToList(); }
        internal static IEnumerable<Component> LiveComponents() { return components.Where(c => !c.destroyed && !c.gameObject.IsAsset).ToList(); }
        public static IEnumerable<GameObject> Roots() { return LiveObjects().Where(o => o.transform.parent == null); }

        // An object the builder makes as an asset (a prefab): never alive itself, only its copies.
        public static GameObject Prefab(string name) { var go = new GameObject(name) { isAsset = true }; return go; }

        // Everything a builder creates comes alive together when it returns, as a loaded scene does.
        public static void Build(Action builder)
        {
            loading++;
            try { builder(); }
            finally { loading--; }
            if (loading == 0) foreach (var c in components.ToList()) Wake(c);
        }

        static string pendingScene;
        internal static void RequestLoad(string name) { pendingScene = name; }

        public static void LoadScene(string name)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action builder))
                throw new InvalidOperationException("Scene '" + name + "' is not built by this host");
            // Assets (prefabs) stay, as Unity's do: a kept object may hold them.
            foreach (var go in Roots().Where(o => !o.keepOnLoad).ToList()) DestroyNow(go);
            SceneName = name;
            Loads++;
            Log("[scene] " + name);
            Build(builder);
        }

        // Clears the whole world (no callbacks), the clock, the input and the saved values: a fresh start.
        public static void Reset()
        {
            foreach (var o in objects.Cast<Object>().Concat(components)) o.destroyed = true;
            objects.Clear(); components.Clear(); timers.Clear(); coroutines.Clear(); toDestroy.Clear();
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Hovered = null; FrameCount = 0; SceneName = null; pendingScene = null; Errors.Clear();
        }

        internal static void ComponentAdded(Component c)
        {
            components.Add(c);
            if (loading == 0) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.gameObject.IsAsset)
            {
                mb.awoken = true;
                mb.CallByName("Awake", null);
                if (mb.enabled && mb.gameObject.activeInHierarchy) mb.SetLive(true);
            }
        }

        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            var subtree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            var before = subtree.ToDictionary(o => o, o => o.activeInHierarchy);
            change();
            if (loading > 0) return;
            foreach (var o in subtree)
            {
                bool now = o.activeInHierarchy;
                if (now == before[o] || o.IsAsset) continue;
                foreach (var c in o.components.ToList())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (now) { if (!mb.awoken) Wake(mb); else if (mb.enabled) mb.SetLive(true); }
                    else
                    {
                        mb.SetLive(false);
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void AddTimer(Object owner, float delay, bool realtime, Action action)
        {
            timers.Add(new Timer { owner = owner, due = (realtime ? Time.realtimeSinceStartup : Time.time) + delay, realtime = realtime, action = action });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner == null) { co.done = true; break; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; co.owner.coroutines.Remove(co); break; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; co.owner.coroutines.Remove(co); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                int frame = FrameCount;
                if (y is WaitForSeconds w) { float due = Time.time + w.seconds; co.ready = () => Time.time >= due - 1e-5f; }
                else if (y is CustomYieldInstruction custom) co.ready = () => !custom.keepWaiting;
                else if (y is Coroutine other) co.ready = () => other.done;
                else if (y is AsyncOperation op) co.ready = () => op.isDone;
                else co.ready = () => FrameCount > frame;
                break;
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay <= 0) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }
            else AddTimer(null, delay, false, () => { if (obj) ScheduleDestroy(obj, 0); });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool wasActive = go.activeInHierarchy;
                foreach (var c in go.components.ToList()) DestroyComponent(c, wasActive);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c) DestroyComponent(c, c.gameObject.activeInHierarchy);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool wasActive)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.SetLive(false);
                if (mb.awoken) mb.CallByName("OnDestroy", null);
                mb.StopAllCoroutines();
            }
            timers.RemoveAll(t => ReferenceEquals(t.owner, c));
            c.destroyed = true;
            components.Remove(c);
        }

        static bool Alive(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset && (!(c is Behaviour b) || b.enabled); }

        // One frame of Unity's loop: Start, FixedUpdate, mouse events, Update, coroutines and
        // timers, engine components, end-of-frame destruction, then the clock moves on.
        public static void Frame()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var c in components.ToList())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.started && Alive(mb))
                    {
                        mb.started = true; any = true;
                        if (mb.CallByName("Start", null) is IEnumerator routine) mb.StartCoroutine(routine);
                    }
            }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times a frame on its own fixed timestep.
            ForEachStarted("FixedUpdate");
            if (Hovered != null && Hovered.activeInHierarchy)
            {
                // Only OnMouseDown and OnMouseOver reach the hovered object in this stub, while
                // Unity also sends OnMouseEnter, OnMouseExit, OnMouseUp and OnMouseDrag.
                foreach (var mb in Hovered.components.OfType<MonoBehaviour>().ToList())
                {
                    if (Input.GetMouseButtonDown(0) && Alive(mb)) mb.CallByName("OnMouseDown", null);
                    if (Alive(mb)) mb.CallByName("OnMouseOver", null);
                }
            }
            ForEachStarted("Update");
            foreach (var co in coroutines.ToList())
            {
                if (co.done) { coroutines.Remove(co); continue; }
                if (co.ready()) Step(co);
            }
            foreach (var t in timers.ToList())
            {
                if (!timers.Contains(t) || (t.realtime ? Time.realtimeSinceStartup : Time.time) < t.due - 1e-5f) continue;
                timers.Remove(t);
                if (ReferenceEquals(t.owner, null) || t.owner) t.action();
            }
            foreach (var c in components.ToList()) if (Alive(c)) c.EngineUpdate();
            while (toDestroy.Count > 0)
            {
                var batch = toDestroy.ToList();
                toDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            FrameCount++;
            Time.Advance(FrameStep);
            Input.EndFrame();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static void ForEachStarted(string method)
        {
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && mb.started && Alive(mb)) mb.CallByName(method, null);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
            for (int i = 0; i < frames; i++) Frame();
        }

        // Instantiate: a copy of the object and its children, components with their field values,
        // references inside the copy pointing into the copy.
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component comes back as itself, not
            // copied, unlike Unity's Instantiate, which copies any Object.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            GameObject root = CopyTree(source, map, copies);
            root.name = source.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            foreach (var c in copies) MapFields(c, c.GetType(), map);
            if (loading == 0) foreach (var c in copies) Wake(c);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> copies)
        {
            loading++;
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActive(source.activeSelf);
            loading--;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // unlike Unity's Instantiate, which copies only serialized fields.
                var copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                copy.destroyed = false;
                copy.gameObject = go;
                copy.ResetCopy();
                go.components.Add(copy);
                components.Add(copy);
                copies.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.Where(c => !c.destroyed).ToList())
            {
                GameObject childCopy = CopyTree(child.gameObject, map, copies);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        static void MapFields(object target, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields with these names are skipped in every type, the game's own scripts
                    // included, so such a field in a copy keeps pointing at the original, whereas
                    // Unity remaps any serialized reference into the copy.
                    if (f.Name == "owner" || f.Name == "parentTransform" || f.Name == "children") continue;
                    object v = f.GetValue(target);
                    if (v != null) f.SetValue(target, MapValue(v, map));
                }
            }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) { var e = copy.GetValue(i); if (e != null) copy.SetValue(MapValue(e, map), i); }
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(e == null ? null : MapValue(e, map));
                return copy;
            }
            if (v is ICopiedWithObject c) return c.CopyFor(map);
            return v;
        }

        internal interface ICopiedWithObject { object CopyFor(Dictionary<Object, Object> map); }
        internal static object MapReference(object v, Dictionary<Object, Object> map) { return MapValue(v, map); }
    }
}
