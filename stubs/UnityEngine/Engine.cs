// Stand-in for the Unity engine (UnityEngine): the engine's own part (scenes, frames, life cycle, coroutines,
// Invoke, Destroy, Instantiate), written for this project for the host program and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class SceneEntry
    {
        public int index;
        public string name;
        public Action build;
    }

    public static class Engine
    {
        // A due Invoke (target is the behaviour, method is set) or a due Destroy.
        private sealed class Pending
        {
            public Object target;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static double clock;
        private static HashSet<KeyCode> queued = new HashSet<KeyCode>();
        private static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Pending> destroys = new List<Pending>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool building;
        private static bool inFrame;
        private static int frame;
        private static SceneEntry pendingScene;
        private static AsyncOperation pendingAsync;

        public static string SceneName { get; private set; }

        public static IEnumerable<GameObject> Roots => roots.ToArray();

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes.RemoveAll(s => s.index == index || s.name == name);
            scenes.Add(new SceneEntry { index = index, name = name, build = build });
        }

        public static void LoadScene(string name)
        {
            SceneEntry scene = scenes.Find(s => s.name == name);
            if (scene == null)
                throw new ArgumentException("No registered scene named '" + name + "'");
            Load(scene);
        }

        public static void MakePrefab(GameObject go)
        {
            roots.Remove(go);
            go.prefab = true;
        }

        public static void PressKey(KeyCode key) => queued.Add(key);

        public static void Step(float unscaledSeconds)
        {
            inFrame = true;
            frame++;
            clock += (double)unscaledSeconds * Time.timeScale;
            held = queued;
            queued = new HashSet<KeyCode>();
            try
            {
                Each("Start");
                Each("Update");
                foreach (Pending p in invokes.ToArray())
                {
                    if (clock >= p.due && invokes.Remove(p) && p.target is MonoBehaviour m && !m.destroyed && m.go.activeInHierarchy)
                        Call(m, p.method, true);
                }
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (!c.done && frame >= c.nextFrame && clock >= c.until && (c.waitFor == null || c.waitFor.done))
                        Advance(c);
                }
                coroutines.RemoveAll(c => c.done);
                Each("LateUpdate");
                foreach (Pending p in destroys.ToArray())
                {
                    if (clock >= p.due && destroys.Remove(p))
                        DestroyNow(p.target);
                }
                if (pendingScene != null)
                    Load(pendingScene);
                else if (pendingAsync != null && pendingAsync.allowSceneActivation)
                {
                    AsyncOperation op = pendingAsync;
                    Load(op.scene);
                }
            }
            finally
            {
                held.Clear();
                inFrame = false;
            }
        }

        // Unloads the scene as a load would (OnDisable runs), then forgets everything else.
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            PlayerPrefs.values.Clear();
            queued.Clear();
            held.Clear();
            Time.timeScale = 1f;
            clock = 0;
            frame = 0;
            building = false;
            inFrame = false;
            SceneName = null;
            RenderSettings.skybox = null;
            RenderSettings.ambientLight = new Color();
        }

        internal static void RequestLoad(string name)
        {
            SceneEntry scene = scenes.Find(s => s.name == name);
            if (scene == null)
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been registered");
            else if (inFrame)
                pendingScene = scene;
            else
                Load(scene);
        }

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            AsyncOperation op = new AsyncOperation { scene = scenes.Find(s => s.index == index) };
            if (op.scene == null)
                Debug.Log("Scene with index " + index + " couldn't be loaded because it has not been registered");
            else
                pendingAsync = op;
            return op;
        }

        private static void Load(SceneEntry scene)
        {
            Unload();
            SceneName = scene.name;
            building = true;
            try
            {
                scene.build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in roots.ToArray())
                Refresh(go);
        }

        private static void Unload()
        {
            foreach (GameObject go in roots.ToArray())
                DestroyNow(go);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingScene = null;
            pendingAsync = null;
        }

        // Brings every behaviour of go and its descendants in line with its current active state.
        internal static void Refresh(GameObject go)
        {
            if (building || go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m)
                    Sync(m, false);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.go);
        }

        // Awake once when first active; OnEnable/OnDisable when "enabled and active" changes; coroutines stop when inactive.
        internal static void Sync(MonoBehaviour m, bool gone)
        {
            if (building || (object)m.go == null)
                return;
            bool active = !gone && !m.destroyed && m.go.activeInHierarchy;
            if (active && !m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake", false);
                active = !m.destroyed && m.go.activeInHierarchy;
            }
            bool want = active && m.enabled;
            if (want && !m.onEnabled)
            {
                m.onEnabled = true;
                Call(m, "OnEnable", false);
            }
            else if (!want && m.onEnabled)
            {
                m.onEnabled = false;
                Call(m, "OnDisable", false);
            }
            if (!active)
            {
                foreach (Coroutine c in coroutines)
                {
                    if (ReferenceEquals(c.owner, m))
                        c.done = true;
                }
            }
        }

        internal static void SetParent(Transform t, Transform parent)
        {
            Vector3 world = t.position;
            if ((object)t.parentT != null)
                t.parentT.children.Remove(t);
            else
                roots.Remove(t.go);
            t.parentT = parent;
            if ((object)parent != null)
                parent.children.Add(t);
            else if (!t.go.prefab)
                roots.Add(t.go);
            t.position = world;
            Refresh(t.go);
        }

        // The scene's active objects in tree order, depth first.
        internal static List<GameObject> ActiveObjects() => roots.SelectMany(Active).ToList();

        private static IEnumerable<GameObject> Active(GameObject go)
        {
            if (!go.activeInHierarchy)
                return Enumerable.Empty<GameObject>();
            return new[] { go }.Concat(go.transform.children.SelectMany(child => Active(child.go)));
        }

        private static List<MonoBehaviour> Behaviours() => ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        // Start runs once for live behaviours not yet started; Update and LateUpdate only for started ones.
        private static void Each(string method)
        {
            foreach (MonoBehaviour m in Behaviours())
            {
                if (!Live(m) || m.started != (method != "Start"))
                    continue;
                m.started = true;
                Call(m, method, false);
            }
        }

        private static bool Live(MonoBehaviour m) => !m.destroyed && m.awoken && m.enabled && m.go.activeInHierarchy;

        // A small relative allowance so that, say, three steps of 0.1f count as 0.3f seconds.
        private static double Due(float seconds) => clock + seconds * (1.0 - 1e-6);

        internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator routine)
        {
            if ((object)m.go == null || !m.go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = m, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                // A compiled iterator's type is named like "<MethodName>d__3".
                string[] parts = (c.routine == null ? "coroutine" : c.routine.GetType().Name).Split('<', '>');
                Report(c.owner.GetType(), parts[parts.Length > 1 ? 1 : 0], e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            object yielded = c.routine.Current;
            c.nextFrame = frame + 1;
            c.until = double.MinValue;
            c.waitFor = yielded as Coroutine;
            // Any other yielded value, WaitForEndOfFrame included, waits for the next frame here,
            // whereas Unity resumes WaitForEndOfFrame later in the same frame.
            if (yielded is WaitForSeconds w)
                c.until = Due(w.seconds);
        }

        internal static void AddInvoke(MonoBehaviour m, string method, float seconds)
        {
            invokes.Add(new Pending { target = m, method = method, due = Due(seconds) });
        }

        internal static void ScheduleDestroy(Object obj, float seconds)
        {
            if ((object)obj != null)
                destroys.Add(new Pending { target = obj, due = Due(seconds) });
        }

        private static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                go.dying = true;
                Refresh(go);
                Transform t = go.transform;
                if ((object)t.parentT != null)
                {
                    t.parentT.children.Remove(t);
                    t.parentT = null;
                }
                roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c && (object)c.go != null)
            {
                // Destroying a Transform is silently ignored here, whereas Unity refuses it with
                // an error message.
                if (c is Transform)
                    return;
                if (c is MonoBehaviour m)
                    Sync(m, true);
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else
                obj.destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour m && m.awoken)
                    Call(m, "OnDestroy", false);
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.go);
        }

        internal static Object Copy(Object original)
        {
            if ((object)original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.go;
            if ((object)source == null)
            {
                Object plain = original.CloneRaw();
                plain.destroyed = false;
                return plain;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            foreach (Object o in map.Values)
                Remap(o, map);
            roots.Add(copy);
            Refresh(copy);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.active;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.eulerAngles = source.transform.eulerAngles;
            go.transform.parentT = parent;
            if ((object)parent != null)
                parent.children.Add(go.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component k = (Component)c.CloneRaw();
                k.go = go;
                if (k is MonoBehaviour m)
                {
                    m.awoken = false;
                    m.started = false;
                    m.onEnabled = false;
                }
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.go, go.transform, map);
            return go;
        }

        // Fields that point into the original hierarchy are pointed at the matching copies.
        private static void Remap(Object o, Dictionary<Object, Object> map)
        {
            if (!(o is Component))
                return;
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(o) is Object v && map.TryGetValue(v, out Object n))
                        f.SetValue(o, n);
                }
            }
        }

        internal static void Send(GameObject go, string method, object value, bool hasValue)
        {
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                MethodInfo mi = (hasValue ? Find(c.GetType(), method, 1) : null) ?? Find(c.GetType(), method, 0);
                if (mi != null)
                {
                    found = true;
                    Run(c, mi, mi.GetParameters().Length == 1 ? new[] { value } : null);
                }
            }
            if (!found)
                Debug.Log("SendMessage " + method + " has no receiver!");
        }

        private static void Call(MonoBehaviour m, string method, bool required)
        {
            MethodInfo mi = Find(m.GetType(), method, 0);
            if (mi != null)
                Run(m, mi, null);
            else if (required)
                Debug.Log("Trying to Invoke method: " + m.GetType().Name + "." + method + " couldn't be called.");
        }

        private static void Run(object target, MethodInfo mi, object[] args)
        {
            try
            {
                mi.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(target.GetType(), mi.Name, e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Report(target.GetType(), mi.Name, e);
            }
        }

        private static void Report(Type type, string method, Exception e)
        {
            Debug.Log(e.GetType().Name + " in " + type.Name + "." + method + ": " + e.Message);
        }

        // An instance method of that name and parameter count, public or not, declared on the type or a base type.
        private static MethodInfo Find(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            if (methods.TryGetValue(key, out MethodInfo cached))
                return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == parameters && !mi.ContainsGenericParameters);
            methods[key] = found;
            return found;
        }
    }
}
