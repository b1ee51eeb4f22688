// Stand-in for the Unity player loop: waking, messages by name, the frame, Invoke, destroys, Instantiate and blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public string name; public float at; public float repeat; public Action action; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Timer> timers = new List<Timer>();
        static List<Action> nextFrame = new List<Action>();
        static List<Component> composed;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedAccumulator;

        public static event Action PhysicsStep;
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool Composing { get { return composed != null; } }

        public static string Setting(string name) { return Environment.GetEnvironmentVariable("CHASE_" + name); }
        public static void RunNextFrame(Action action) { nextFrame.Add(action); }
        internal static void At(float time, Action action) { timers.Add(new Timer { at = time, action = action }); }

        // Builds a scene or prefab: every object made inside gets its fields (and blank placeholders) before any wakes.
        public static void Compose(Action build)
        {
            bool outer = composed == null;
            if (outer) composed = new List<Component>();
            try { build(); }
            finally
            {
                if (outer)
                {
                    List<Component> made = composed;
                    composed = null;
                    foreach (Component c in made) if (c is MonoBehaviour m && !IsStub(m.GetType())) FillPlaceholders(m);
                    foreach (Component c in made) if (c is MonoBehaviour m && !m.destroyed && m.gameObject.activeInHierarchy) Wake(m);
                }
            }
        }

        // An object outside the scene that Instantiate copies, as a prefab asset is.
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); timers.Clear(); nextFrame.Clear();
            Exceptions.Clear(); PhysicsStep = null; fixedAccumulator = 0f; Application.QuitRequested = false;
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
        }

        public static IEnumerable<GameObject> AllObjects() { return LiveObjectsAll(); }
        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !g.prefab && !IsInPrefab(g)).ToList(); }
        static bool IsInPrefab(GameObject g) { return g.transform.root.gameObject.prefab; }

        internal static void Register(GameObject g) { objects.Add(g); }
        internal static void Added(Component c)
        {
            if (c is MonoBehaviour m) behaviours.Add(m);
            if (composed != null) { composed.Add(c); return; }
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour m)
        {
            if (!m.awoken) { m.awoken = true; Call(m, "Awake", null, false); }
            if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable", null, false);
        }

        internal static void ActivationChanged(GameObject root, bool nowActive)
        {
            foreach (GameObject g in root.Descendants(true).Where(g => g == root || g.activeSelf).ToList())
            {
                if (nowActive && !g.activeInHierarchy) continue;
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (m.destroyed) continue;
                    if (nowActive) { if (g.activeInHierarchy && (composed == null || !composed.Contains(m))) Wake(m); }
                    else
                    {
                        m.StopAllCoroutines();
                        if (m.awoken && m.enabled) Call(m, "OnDisable", null, false);
                    }
                }
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderByDescending(mi => mi.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        // Calls a message by name on one behaviour, as Unity does; an exception is logged and the frame goes on.
        internal static bool Call(MonoBehaviour m, string name, object arg, bool withArg)
        {
            MethodInfo mi = Method(m.GetType(), name);
            if (mi == null) return false;
            try
            {
                object result = mi.Invoke(m, mi.GetParameters().Length == 1 ? new[] { arg } : null);
                // Here any message that returns an IEnumerator is started as a coroutine; Unity
                // does this for Start and some other messages, but refuses Update and the other
                // per-frame messages as coroutines and logs an error.
                if (result is IEnumerator routine && m.gameObject.activeInHierarchy) m.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return behaviours.Where(m => !m.destroyed && m.awoken && m.enabled && m.gameObject.activeInHierarchy).ToList();
        }
        static void Starts()
        {
            foreach (MonoBehaviour m in Running()) if (!m.started) { m.started = true; Call(m, "Start", null, false); }
        }
        static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in Running()) if (m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Call(m, message, null, false);
        }
        // OnApplicationPause on every live behaviour, as Unity raises it when the app goes to the background and comes back.
        internal static void ApplicationPause(bool paused) { foreach (MonoBehaviour m in Running()) Call(m, "OnApplicationPause", paused, true); }
        static IEnumerable<Coroutine> Coroutines() { return behaviours.Where(m => !m.destroyed).SelectMany(m => m.coroutines).ToList(); }

        // The game's thread: task continuations that game code schedules run here, at the start of the next frame.
        sealed class MainThread : TaskScheduler
        {
            readonly List<Task> queue = new List<Task>();
            protected override void QueueTask(Task task) { lock (queue) queue.Add(task); }
            protected override bool TryExecuteTaskInline(Task task, bool queued) { return !queued && TryExecuteTask(task); }
            protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToList(); }
            internal bool Run(Task task) { return TryExecuteTask(task); }
            internal List<Task> Take() { lock (queue) { List<Task> all = queue.ToList(); queue.Clear(); return all; } }
        }
        static readonly MainThread main = new MainThread();

        // Runs an action on the game's thread, as a button press or a frame does.
        public static void Run(Action action)
        {
            if (TaskScheduler.Current == main) { action(); return; }
            var task = new Task(action);
            task.RunSynchronously(main);
            if (task.Exception != null) throw task.Exception.InnerException;
        }

        public static void Step() { Run(Frame); }

        // One frame: physics steps (FixedUpdate), Update, Invoke, coroutines, LateUpdate, then the end of the frame.
        static void Frame()
        {
            Time.Advance();
            foreach (Task task in main.Take()) if (main.Run(task) && task.IsFaulted) Report(task.Exception.InnerException);
            List<Action> actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (Action a in actions) Guard(a);
            Starts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                Guard(() => PhysicsStep?.Invoke());
                Time.inFixed = false;
                foreach (Coroutine c in Coroutines()) if (c.wait is WaitForFixedUpdate) c.Advance();
            }
            Starts();
            Broadcast("Update");
            foreach (MonoBehaviour m in behaviours.Where(m => !m.destroyed && m.invokes.Count > 0).ToList())
                foreach (Timer i in m.invokes.Where(i => i.at <= Time.time).ToList())
                {
                    if (i.repeat > 0f) i.at += i.repeat; else m.invokes.Remove(i);
                    if (m.gameObject.activeInHierarchy) Call(m, i.name, null, false);
                }
            foreach (Timer t in timers.Where(t => t.at <= Time.time).ToList()) { timers.Remove(t); Guard(t.action); }
            foreach (Coroutine c in Coroutines()) if (c.Ready()) c.Advance();
            Broadcast("LateUpdate");
            foreach (Coroutine c in Coroutines()) if (c.wait is WaitForEndOfFrame && !c.done) c.Advance();
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            SceneManagement.SceneManager.EndOfFrame();
        }
        static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }

        internal static void DestroyLater(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                bool active = g.activeInHierarchy;
                List<GameObject> all = g.Descendants(true).ToList();
                foreach (GameObject d in all)
                    foreach (MonoBehaviour m in d.components.OfType<MonoBehaviour>().ToList())
                    {
                        m.StopAllCoroutines();
                        if (active && d.activeInHierarchy && m.awoken && m.enabled) Call(m, "OnDisable", null, false);
                    }
                foreach (GameObject d in all)
                    foreach (MonoBehaviour m in d.components.OfType<MonoBehaviour>().ToList())
                        if (m.awoken) Call(m, "OnDestroy", null, false);
                g.transform.Detach();
                foreach (GameObject d in all)
                {
                    foreach (Component c in d.components) { c.destroyed = true; if (c is MonoBehaviour m) behaviours.Remove(m); }
                    d.destroyed = true;
                    objects.Remove(d);
                }
            }
            else if (o is Component c)
            {
                // Destroying a Transform does nothing here; Unity refuses it as well, but it logs
                // an error.
                if (c is Transform) return;
                if (c is MonoBehaviour m)
                {
                    m.StopAllCoroutines();
                    if (m.awoken && m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnDisable", null, false);
                    if (m.awoken) Call(m, "OnDestroy", null, false);
                    behaviours.Remove(m);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static IEnumerable<GameObject> SceneRoots() { return LiveObjectsAll().Where(g => g.transform.parent == null); }
        static IEnumerable<GameObject> LiveObjectsAll() { return objects.Where(g => !g.destroyed && !IsInPrefab(g)).ToList(); }
        internal static void UnloadScene()
        {
            foreach (GameObject root in SceneRoots()) if (!root.kept) DestroyNow(root);
        }

        // Instantiate: a deep copy of the object, its children and components; references inside the copy point into the copy.
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is GameObject || original is Component)
            {
                GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
                var map = new Dictionary<Object, Object>();
                List<Component> made = new List<Component>();
                GameObject copy = CopyTree(source, map, made);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (Component c in made) Remap(c, map);
                foreach (Component c in made) Added(c);
                return map[original];
            }
            Object asset = original.Copy();
            asset.name = original.name + "(Clone)";
            return asset;
        }
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> made)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform sr && copy.transform is RectTransform cr) { cr.sizeDelta = sr.sizeDelta; cr.anchorMin = sr.anchorMin; cr.anchorMax = sr.anchorMax; cr.pivot = sr.pivot; }
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = c.CloneRaw();
                k.Attach(copy);
                if (k is Behaviour b) b.ResetState();
                if (k is MonoBehaviour m) { m.coroutines = new List<Coroutine>(); m.invokes = new List<Timer>(); }
                copy.components.Add(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (Transform child in source.transform.children.ToList())
                CopyTree(child.gameObject, map, made).transform.SetParent(copy.transform, false);
            return copy;
        }
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && !(v is string))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
                        f.SetValue(c, copy);
                    }
                }
        }

        static bool IsStub(Type t) { return t.Assembly == typeof(Engine).Assembly; }
        static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        // A serialized field that the scene leaves unset gets a blank placeholder named after the field, as DESIGN.md describes.
        static void FillPlaceholders(MonoBehaviour m)
        {
            for (Type t = m.GetType(); t != null && !IsStub(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Serialized))
                {
                    object v = f.GetValue(m);
                    Type ft = f.FieldType;
                    if (v is Object existing && existing != null) continue;
                    if (v != null && !(v is Object)) continue;
                    // Strings, arrays, lists and Serializable classes get the empty values that
                    // Unity's deserializer also gives them; an unassigned object reference, which
                    // Unity leaves null, gets a placeholder here unless it is HideInInspector, so
                    // code that tests such a field for null finds an object.
                    if (ft == typeof(string)) f.SetValue(m, "");
                    else if (ft.IsArray) f.SetValue(m, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(m, Activator.CreateInstance(ft));
                    else if (typeof(Object).IsAssignableFrom(ft) && !f.IsDefined(typeof(HideInInspector), true)) f.SetValue(m, Placeholder(ft, f.Name, m.transform));
                    else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(m, Activator.CreateInstance(ft));
                }
        }
        static Object Placeholder(Type type, string name, Transform owner)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                bool script = typeof(MonoBehaviour).IsAssignableFrom(type) && !IsStub(type);
                if (type.IsAbstract || type == typeof(Component) || type == typeof(Object)) type = typeof(GameObject);
                var go = new GameObject(name);
                // Unity makes no such objects: a GameObject placeholder and the object that holds
                // a script placeholder start inactive, so they get no messages, while a
                // placeholder for any other component sits on an active object.
                go.active = type != typeof(GameObject) && !script;
                go.transform.SetParent(owner, false);
                if (type == typeof(GameObject)) return go;
                List<Component> outer = composed;
                composed = new List<Component>();
                Component c = go.AddComponent(type);
                List<Component> inner = composed;
                composed = outer;
                composed?.AddRange(inner.Where(x => !(x is MonoBehaviour mb) || IsStub(mb.GetType())));
                return c;
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var art = (Object)Activator.CreateInstance(type);
            art.name = name;
            return art;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal readonly float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        float until;
        internal string methodName;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }
        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        internal bool Ready()
        {
            if (done || Time.frameCount <= frame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= until;
                case WaitForSecondsRealtime _: return Time.unscaledTime >= until;
                case WaitForEndOfFrame _: case WaitForFixedUpdate _: return false;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); Stop(); return; }
                if (owner.destroyed) { Stop(); return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                wait = current;
                frame = Time.frameCount;
                if (current is WaitForSeconds w) until = Time.time + w.seconds;
                if (current is WaitForSecondsRealtime r) until = Time.unscaledTime + r.seconds;
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Time
    {
        public const float FrameStep = 0.02f;
        static float levelStart;
        internal static bool inFixed;
        static float dt;
        public static float time { get; private set; }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = FrameStep;
        public static float timeScale { get; set; } = 1f;
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Unity reads the real clock here, and it keeps running while the game is paused; here it
        /// is unscaledTime, so it moves only when a frame is stepped.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelStart; } }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Unity smooths deltaTime over recent frames; here it is deltaTime itself.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }

        internal static void Advance()
        {
            frameCount++;
            // Each frame adds exactly FrameStep (0.02 s) of unscaled time, where Unity measures
            // the real time between frames; scaled time is that step times timeScale, so at
            // timeScale 0 time stops while unscaledTime still grows by 0.02 each frame.
            unscaledDeltaTime = FrameStep;
            unscaledTime += FrameStep;
            dt = FrameStep * timeScale;
            time += dt;
        }
        internal static void LevelLoaded() { levelStart = time; }
        internal static void Reset() { time = 0f; unscaledTime = 0f; frameCount = 0; levelStart = 0f; timeScale = 1f; fixedDeltaTime = FrameStep; dt = 0f; }
    }
}
