// Stand-in for the Unity engine (frame loop, physics, scenes, messages, Instantiate; the Host).
// It renders nothing and plays no sound; time runs in fixed frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

// The stand-in's controls for the program that does Unity's part (not a Unity class).
public static class Host
{
    public static List<GameObject> Roots { get; } = new List<GameObject>();
    public static List<Rect> Boxes { get; } = new List<Rect>();
    public static bool Quit { get; internal set; }

    internal static readonly List<string> sceneNames = new List<string>();
    static readonly List<Action> builders = new List<Action>();
    internal static int level = -1, pending = -1;
    internal static string levelName = "";
    internal static AsyncOperation loading;

    static readonly List<Component> live = new List<Component>();   // scene components in creation order
    static readonly List<Coroutine> routines = new List<Coroutine>();
    static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
    static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();
    static bool building, inFrame;
    static int frame, lastId;

    internal static int NextId() => ++lastId;
    internal static bool Live(GameObject g) => !g.asset && !g.destroyed;

    public static void AddScene(string name, Action build) { sceneNames.Add(name); builders.Add(build); }

    // Takes go and its children out of the scene: an asset that Instantiate copies.
    public static GameObject Prefab(GameObject go)
    {
        foreach (var g in Tree(go, true)) g.asset = true;
        Roots.Remove(go);
        live.RemoveAll(c => c.go.asset);
        return go;
    }

    public static void Run(float seconds) { for (int n = (int)Math.Round(seconds * 60f); n > 0; n--) Frame(); }

    public static void Frame()
    {
        if (inFrame) return;
        inFrame = true;
        try
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.now += Time.deltaTime;
            Physics(Time.deltaTime);
            var mbs = live.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
            foreach (var mb in mbs) Begin(mb);
            // Only Update runs here; FixedUpdate and LateUpdate, which Unity also calls, are never
            // sent.
            foreach (var mb in mbs) if (Runnable(mb) && mb.started) Call(mb, "Update", null);
            for (int i = 0, n = routines.Count; i < n; i++)
            {
                var co = routines[i];
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) co.done = true;
                else if (co.stepFrame < frame && Time.now >= co.until - 1e-6) Step(co);
            }
            foreach (var c in live.ToArray())
                if (c is Animation a && !a.destroyed && a.enabled && a.go.activeInHierarchy) a.Advance(Time.deltaTime);
            Boxes.Clear();
            foreach (var c in live.ToArray()) if (c is MonoBehaviour mb && Runnable(mb) && mb.started) Call(mb, "OnGUI", null);
            Input.EndFrame();
            EndOfFrame();
        }
        finally { inFrame = false; }
    }

    // Destroys the scene as a switch does; forgets scenes, pending loads, time and input. PlayerPrefs stay.
    public static void Reset()
    {
        DestroyScene();
        sceneNames.Clear(); builders.Clear(); Boxes.Clear(); Input.Clear();
        pending = level = -1; loading = null; levelName = "";
        Time.now = 0; Time.timeScale = 1f; Time.deltaTime = 1f / 60f;
        Quit = false;
    }

    // ---- scenes ----

    internal static int SceneIndex(string name)
    {
        int i = sceneNames.IndexOf(name);
        if (i < 0) Console.Out.WriteLine("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.\n" +
                                         "To add a level to the build settings use the menu File->Build Settings...");
        return i;
    }

    static void EndOfFrame()
    {
        for (int i = 0; i < doomed.Count;)
            if (doomed[i].Value <= Time.now + 1e-6) { var o = doomed[i].Key; doomed.RemoveAt(i); DestroyNow(o); }
            else i++;
        live.RemoveAll(c => c.destroyed);
        routines.RemoveAll(r => r.done);
        if (loading != null && pending < 0)
        {
            loading.progress = 0.9f * ++loading.frames / 30;   // rises below 1 over 30 frames
            if (loading.frames >= 30) pending = loading.level;
        }
        if (pending < 0) return;
        var op = loading;
        int next = pending;
        pending = -1; loading = null;
        DestroyScene();
        level = next; levelName = sceneNames[next];
        int stamp = lastId;
        building = true;
        try { builders[level](); }
        catch (Exception e) { LogException(e); }
        finally { building = false; }
        foreach (var c in live.FindAll(k => k.id > stamp)) if (c.go.activeInHierarchy) Wake(c);
        // as in Unity, the new scene's Start has run before any input of its first frame
        foreach (var c in live.FindAll(k => k.id > stamp)) if (c is MonoBehaviour mb) Begin(mb);
        if (op != null) { op.progress = 1f; op.isDone = true; }
    }

    static void DestroyScene()
    {
        foreach (var g in Roots.ToArray()) DestroyNow(g);
        Roots.Clear(); routines.Clear(); doomed.Clear(); touching.Clear();
        live.RemoveAll(c => c.destroyed);
    }

    // ---- objects ----

    internal static Component Create(Type t)
    {
        var c = (Component)Activator.CreateInstance(t, true);
        c.id = NextId();
        return c;
    }

    internal static void Added(Component c)
    {
        if (!Live(c.go)) return;
        live.Add(c);
        if (!building && c.go.activeInHierarchy) Wake(c);
    }

    // Awake (the first time only) then OnEnable.
    static void Wake(Component c)
    {
        if (!(c is MonoBehaviour mb) || mb.destroyed || !Live(mb.go)) return;
        if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
        if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable", null); }
    }

    static void Disable(MonoBehaviour mb, bool stop)
    {
        if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null); }
        if (stop) foreach (var co in routines) if (ReferenceEquals(co.owner, mb)) co.done = true;
    }

    internal static void ActiveChanged(GameObject g, bool was)
    {
        bool now = g.activeInHierarchy;
        if (!Live(g) || building || now == was) return;
        foreach (var x in Tree(g, false))
            foreach (var c in x.components.ToArray())
                if (now) { if (x.activeInHierarchy) Wake(c); }
                else if (c is MonoBehaviour mb) Disable(mb, true);
    }

    // g and its descendants (all, or only those whose activeSelf is on).
    static List<GameObject> Tree(GameObject g, bool all, List<GameObject> into = null)
    {
        into = into ?? new List<GameObject>();
        into.Add(g);
        foreach (var t in g.transform.children) if (all || t.go.active) Tree(t.go, all, into);
        return into;
    }

    internal static void EnabledChanged(Behaviour b)
    {
        if (!(b is MonoBehaviour mb) || !Live(mb.go) || building || !mb.awoken || !mb.go.activeInHierarchy) return;
        if (mb.enabled) Wake(mb); else Disable(mb, false);
    }

    internal static void QueueDestroy(Object obj, float t)
    {
        if (!(obj is null)) doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + Math.Max(0f, t)));
    }

    static void DestroyNow(Object o)
    {
        if (o is null || o.destroyed) return;
        if (o is GameObject g)
        {
            bool on = Live(g) && g.activeInHierarchy;
            foreach (var x in Tree(g, !on))
                foreach (var c in x.components.ToArray()) if (c is MonoBehaviour mb) Disable(mb, true);
            foreach (var x in Tree(g, true))
                foreach (var c in x.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
            if (g.transform.parentT is null) Roots.Remove(g); else g.transform.parentT.children.Remove(g.transform);
            foreach (var x in Tree(g, true)) { x.destroyed = true; foreach (var c in x.components) c.destroyed = true; }
        }
        else if (o is Transform)
            Console.Out.WriteLine("Can't destroy Transform component of '" + o.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
        else if (o is Component c)
        {
            if (c is MonoBehaviour mb) Disable(mb, true);
            c.go.components.Remove(c);
            c.destroyed = true;
        }
        else o.destroyed = true;
    }

    // ---- finding: active objects of the loaded scene ----

    internal static List<GameObject> Find(Predicate<GameObject> match, bool first)
    {
        var found = new List<GameObject>();
        foreach (var g in Roots) Walk(g, match, found, first);
        return found;
    }

    internal static GameObject First(Predicate<GameObject> match) { var l = Find(match, true); return l.Count > 0 ? l[0] : null; }

    static void Walk(GameObject g, Predicate<GameObject> match, List<GameObject> found, bool first)
    {
        if (!g.active || g.destroyed || (first && found.Count > 0)) return;
        if (match(g)) found.Add(g);
        foreach (var t in g.transform.children) Walk(t.go, match, found, first);
    }

    // Components of g and its descendants, active objects only.
    internal static List<T> Collect<T>(GameObject g, bool first)
    {
        var found = new List<T>();
        if (g.activeInHierarchy)
            foreach (var x in Tree(g, false))
                foreach (var c in x.components)
                    if (c is T t) { found.Add(t); if (first) return found; }
        return found;
    }

    // ---- messages: found by name whatever their access, cached per type ----

    static readonly Dictionary<Type, Dictionary<string, MethodInfo>> msgCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

    static MethodInfo Handler(MonoBehaviour mb, string name)
    {
        Type type = mb.GetType();
        if (!msgCache.TryGetValue(type, out var byName)) msgCache[type] = byName = new Dictionary<string, MethodInfo>();
        if (byName.TryGetValue(name, out var found)) return found;
        for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                               m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
        return byName[name] = found;
    }

    static bool Call(MonoBehaviour mb, string name, object arg)
    {
        MethodInfo m = Handler(mb, name);
        if (m == null) return false;
        try
        {
            object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
            if (r is IEnumerator e) StartCoroutine(mb, e);
        }
        catch (Exception e) { LogException(e); }
        return true;
    }

    // Prints an exception as Unity's console does; the frame goes on.
    internal static void LogException(Exception e)
    {
        while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
        var o = Console.Out;
        o.WriteLine(e is NullReferenceException ? "NullReferenceException: Object reference not set to an instance of an object" : e.GetType().Name + ": " + e.Message);
        foreach (var line in (e.StackTrace ?? "").Split('\n'))
        {
            if (line.Contains(" InvokeStub_") || line.Contains(" System.Reflection.")) break;   // the stand-in's own frames
            if (line.Trim().Length > 0) o.WriteLine(line.TrimEnd('\r'));
        }
    }

    internal static void Send(GameObject g, string method, string noReceiver)
    {
        if (g is null || g.destroyed || !g.activeInHierarchy) return;
        bool found = false;
        foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) found |= Call(mb, method, null);
        if (!found) Console.Out.WriteLine(noReceiver);
    }

    // Start, once, before the script's first Update.
    static void Begin(MonoBehaviour mb)
    {
        if (Runnable(mb) && !mb.started) { mb.started = true; Call(mb, "Start", null); }
    }

    static bool Runnable(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && Live(mb.go) && mb.go.activeInHierarchy;

    // ---- coroutines ----

    internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
    {
        if (routine is null) return null;
        if (!mb.go.activeInHierarchy)
        {
            Console.Out.WriteLine("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
            return null;
        }
        var co = new Coroutine(mb, routine);
        routines.Add(co);
        Step(co);
        return co;
    }

    static void Step(Coroutine co)
    {
        co.stepFrame = frame;
        try { co.done = !co.routine.MoveNext(); }
        catch (Exception e) { LogException(e); co.done = true; }
        // Only WaitForSeconds delays a coroutine; any other yielded value, a nested Coroutine or
        // WaitForEndOfFrame included, resumes it next frame, whereas Unity waits for a nested
        // coroutine to finish.
        if (!co.done) co.until = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : double.NegativeInfinity;
    }

    // ---- physics ----

    struct Box { public Collider col; public Rigidbody body; public Vector3 min, max; }

    static void Physics(float dt)
    {
        var boxes = new List<Box>();
        foreach (var c in live)
        {
            if (c is Rigidbody rb && !rb.destroyed && rb.go.activeInHierarchy)
            {
                Vector3 v = rb.velocity;
                if (rb.useGravity && !rb.isKinematic) { v.y -= 9.81f * dt; rb.velocity = v; }
                // Every body is moved by its velocity, kinematic ones too, and overlapping solid
                // colliders are never pushed apart, unlike Unity, which ignores velocity on
                // kinematic bodies and resolves contacts.
                rb.transform.position = rb.transform.position + v * dt;
            }
        }
        foreach (var c in live)
            if (c is Collider k && Eligible(k)) { k.Bounds(out Vector3 min, out Vector3 max); boxes.Add(new Box { col = k, body = k.Body(), min = min, max = max }); }
        boxes.Sort((a, b) => a.min.x.CompareTo(b.min.x));

        var now = new Dictionary<long, Collider[]>();
        var enters = new List<Collider[]>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count && boxes[j].min.x < boxes[i].max.x; j++)
            {
                Box a = boxes[i], b = boxes[j];
                if (!(a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)) continue;
                if (ReferenceEquals(a.col.go, b.col.go) || (!(a.body is null) && ReferenceEquals(a.body, b.body))) continue;   // parts of one body
                // Pairs get messages even when neither collider has a Rigidbody, and kinematic or
                // static pairs get collision messages too; Unity needs a non-kinematic body for
                // collision messages and at least one Rigidbody for trigger messages.
                long key = ((long)Math.Min(a.col.id, b.col.id) << 32) | (uint)Math.Max(a.col.id, b.col.id);
                now[key] = new[] { a.col, b.col };
                if (!touching.ContainsKey(key)) enters.Add(now[key]);
            }
        var exits = new List<Collider[]>();
        foreach (var kv in touching)   // a pair whose collider went away is dropped without a message
            if (!now.ContainsKey(kv.Key) && Eligible(kv.Value[0]) && Eligible(kv.Value[1])) exits.Add(kv.Value);
        touching = now;

        foreach (var p in enters)
        {
            bool trigger = p[0].isTrigger || p[1].isTrigger;
            Hit(p[0], trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)p[1] : new Collision(p[1]));
            Hit(p[1], trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)p[0] : new Collision(p[0]));
        }
        // Only OnTriggerExit is sent when a pair parts; Unity also sends OnCollisionExit, and the
        // Stay messages while colliders touch.
        foreach (var p in exits)
            if (p[0].isTrigger || p[1].isTrigger) { Hit(p[0], "OnTriggerExit", p[1]); Hit(p[1], "OnTriggerExit", p[0]); }
    }

    static bool Eligible(Collider k) => !k.destroyed && k.enabled && Live(k.go) && k.go.activeInHierarchy;

    // To the scripts on self's object and on the object of its Rigidbody.
    static void Hit(Collider self, string message, object arg)
    {
        var rb = self.Body();
        foreach (var g in rb is null || ReferenceEquals(rb.go, self.go) ? new[] { self.go } : new[] { self.go, rb.go })
            if (!g.destroyed) foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, message, arg);
    }

    // ---- Instantiate ----

    static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

    internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
    {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original as GameObject ?? (original as Component)?.go;
        if (src is null) { var copy = original.ShallowCopy(); copy.name = original.name + "(Clone)"; return copy; }
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var from = new List<Component>();
        var made = new List<Component>();
        GameObject root = CopyTree(src, null, map, from, made);
        for (int i = 0; i < made.Count; i++)
            foreach (var f in Fields(from[i].GetType()))
            {
                object v = Remap(f.GetValue(from[i]), map);
                // as Unity's serialization does, a public array or string left null becomes empty
                if (v is null && f.IsPublic && f.FieldType.IsArray) v = Array.CreateInstance(f.FieldType.GetElementType(), 0);
                else if (v is null && f.IsPublic && f.FieldType == typeof(string)) v = "";
                // A public List left null stays null here, whereas Unity's serialization makes it
                // empty as well.
                f.SetValue(made[i], v);
            }
        root.name = src.name + "(Clone)";
        root.transform.lp = position ?? src.transform.position;
        root.transform.lr = rotation ?? src.transform.rotation;
        Roots.Add(root);
        live.AddRange(made);
        if (!building) foreach (var c in made) if (c.go.activeInHierarchy) Wake(c);
        return original is GameObject ? root : map[original];
    }

    static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> from, List<Component> made)
    {
        var g = new GameObject(s.name, false) { tag = s.tag, active = s.active };
        g.transform.lp = s.transform.lp;
        g.transform.lr = s.transform.lr;
        if (!(parent is null)) { g.transform.parentT = parent; parent.children.Add(g.transform); }
        map[s] = g;
        map[s.transform] = g.transform;
        foreach (var c in s.components)
        {
            if (c is Transform) continue;
            var n = Create(c.GetType());
            n.go = g;
            g.components.Add(n);
            map[c] = n;
            from.Add(c);
            made.Add(n);
        }
        foreach (var t in s.transform.children) CopyTree(t.go, g.transform, map, from, made);
        return g;
    }

    // Every field, private and inherited, but not the engine's bookkeeping.
    static FieldInfo[] Fields(Type type)
    {
        if (fieldCache.TryGetValue(type, out var cached)) return cached;
        var list = new List<FieldInfo>();
        for (Type t = type; t != typeof(Component); t = t.BaseType)
            if (t != typeof(MonoBehaviour)) list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
        return fieldCache[type] = list.ToArray();
    }

    // References into the copied hierarchy go to the copy's parts; arrays and lists are copied.
    static object Remap(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
        if (v is UnityEvent e) return e.Copy();
        if (v is Array a && a.Rank == 1)
        {
            var copy = (Array)a.Clone();
            if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }
        if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var copy = (IList)Activator.CreateInstance(v.GetType());
            foreach (var x in list) copy.Add(Remap(x, map));
            return copy;
        }
        return v;
    }
}
