// Stands in for Unity's engine loop (not Unity itself): the loaded scene as a tree of objects, the
// frame (Start, FixedUpdate, the trigger check, Update, Invoke, then destroys and a scene load),
// Instantiate's copy, and the lines printed as things happen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// A fixed frame length: FixedUpdate and Update each run exactly once per frame here, while
        /// Unity's deltaTime varies between frames and FixedUpdate may run zero or several times in
        /// one frame.
        /// </summary>
        public const float deltaTime = 0.02f;

        /// <summary>Where the printed lines go.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>The Player's registry: the builder of a scene by name, or null for an unknown one.</summary>
        public static Func<string, Action> SceneBuilder;
        /// <summary>The Player's registry: a new prefab by name, or null.</summary>
        public static Func<string, GameObject> PrefabBuilder;

        public static bool QuitRequested { get; private set; }
        /// <summary>Set when a scene has loaded; the Player runs one frame of it at once.</summary>
        public static bool SceneLoaded { get; private set; }

        internal static readonly List<GameObject> roots = new();
        internal static readonly HashSet<string> keys = new();
        static readonly Dictionary<string, GameObject> prefabs = new();
        static readonly List<GameObject> pendingDestroy = new();
        static readonly List<(MonoBehaviour target, string method, long due)> invokes = new();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
        static HashSet<(BoxCollider2D, BoxCollider2D)> overlaps = new();
        static bool loading, buildingPrefab;
        static long frameCount, serialCount;
        static string pendingScene;
        static Action pendingBuild;

        public static IReadOnlyList<GameObject> Roots => roots;

        /// <summary>Empties the scene and the engine's state, and prints to output from now on.</summary>
        public static void Reset(TextWriter output)
        {
            Out = output;
            roots.Clear();
            keys.Clear();
            prefabs.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            overlaps.Clear();
            pendingScene = null;
            QuitRequested = false;
            SceneLoaded = false;
            frameCount = 0;
            Input.mousePosition = new Vector3(0, 0, 0);
        }

        public static void Log(string line) => Out.WriteLine(line);

        internal static void Print(object message) => Log(Convert.ToString(message, CultureInfo.InvariantCulture));

        internal static void Quit()
        {
            Log("quit");
            QuitRequested = true;
        }

        public static void PressKey(string key) => keys.Add(key);

        /// <summary>One frame, then one more after each scene that loads.</summary>
        public static void Step()
        {
            Frame();
            while (SceneLoaded && !QuitRequested)
            {
                SceneLoaded = false;
                Frame();
            }
            SceneLoaded = false;
        }

        static void Frame()
        {
            frameCount++;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b)) Call(b, "FixedUpdate");
            }
            CheckTriggers();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b)) Call(b, "Update");
            }
            var due = invokes.Where(i => i.due <= frameCount).ToList();
            invokes.RemoveAll(i => i.due <= frameCount);
            foreach (var i in due)
            {
                if (!i.target.owner.destroyed) Call(i.target, i.method);
            }
            keys.Clear();
            EndFrame();
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.owner.activeInHierarchy;

        static List<MonoBehaviour> Behaviours() =>
            AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Every object of the scene, depth first, a parent before its children.</summary>
        public static List<GameObject> AllObjects()
        {
            var all = new List<GameObject>();
            void Walk(Transform t)
            {
                all.Add(t.owner);
                foreach (Transform child in t.children) Walk(child);
            }
            foreach (GameObject root in roots) Walk(root.transform);
            return all;
        }

        /// <summary>The first object of that name, depth first; only an active one where activeOnly.</summary>
        public static GameObject Find(string name, bool activeOnly) =>
            AllObjects().FirstOrDefault(go => go.name == name && (!activeOnly || go.activeInHierarchy));

        /// <summary>Runs a method found by name, as Unity finds its messages; what it throws is printed.</summary>
        public static void Call(object target, string method, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), method, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e);
            }
        }

        public static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (methods.TryGetValue((type, name, parameterCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
            }
            return methods[(type, name, parameterCount)] = found;
        }

        /// <summary>Prints "error TYPE: MESSAGE (at CLASS.METHOD)" for the script frame that threw.</summary>
        public static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            MethodBase at = new StackTrace(e).GetFrames().Select(f => f.GetMethod())
                .FirstOrDefault(m => m?.DeclaringType != null && IsScript(m.DeclaringType.Assembly));
            string where = at == null ? "?" : at.DeclaringType.Name + "." + at.Name;
            Log($"error {e.GetType().Name}: {e.Message} (at {where})");
        }

        static bool IsScript(Assembly assembly)
        {
            string name = assembly.GetName().Name;
            return assembly != typeof(Engine).Assembly && !name.StartsWith("System") && !name.StartsWith("Microsoft");
        }

        internal static void Created(GameObject go)
        {
            go.serial = ++serialCount;
            AddRoot(go);
        }

        internal static void AddRoot(GameObject go)
        {
            if (buildingPrefab) return;
            go.inScene = true;
            roots.Add(go);
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour b && !loading && b.owner.activeInHierarchy) Awake(b);
        }

        /// <summary>Awake for the behaviours below go that have just become active.</summary>
        internal static void WakeUp(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken) Awake(b);
            }
            foreach (Transform child in go.transform.children.ToList()) WakeUp(child.owner);
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void Destroy(Object target)
        {
            // Only whole objects are queued, so destroying a component does nothing in this stub;
            // Unity removes that component at the end of the frame.
            if (target is GameObject go) pendingDestroy.Add(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            // Objects are only flagged and no OnDestroy is sent, unlike Unity, which calls
            // OnDestroy on the scripts of each destroyed object.
            go.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.owner);
        }

        static void EndFrame()
        {
            foreach (GameObject go in pendingDestroy.Where(g => !g.destroyed).ToList())
            {
                Transform parent = go.transform.parentTransform;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            pendingDestroy.Clear();
            if (pendingScene != null) LoadPending();
        }

        internal static void RequestLoad(string name)
        {
            Action build = SceneBuilder?.Invoke(name);
            if (build == null)
            {
                Log($"error Scene '{name}' couldn't be loaded: it is not in the build");
                return;
            }
            pendingScene = name;
            pendingBuild = build;
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots) MarkDestroyed(root);
            roots.Clear();
            invokes.Clear();
            overlaps.Clear();
            Log("scene " + name);
            loading = true;
            try
            {
                pendingBuild();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject root in roots.ToList()) WakeUp(root);
            SceneLoaded = true;
        }

        /// <summary>
        /// The delay becomes whole frames, for example 0.5 s gives frameCount plus 25. A delay of 0
        /// added during Update is due in the same frame, because the invoke pass runs after Update.
        /// Unity measures the delay in scaled game time instead.
        /// </summary>
        internal static void AddInvoke(MonoBehaviour target, string method, float seconds) =>
            invokes.Add((target, method, frameCount + (long)Math.Round(seconds / deltaTime)));

        internal static GameObject LoadPrefab(string name)
        {
            if (!prefabs.TryGetValue(name, out GameObject prefab))
            {
                buildingPrefab = true;
                try
                {
                    prefab = PrefabBuilder?.Invoke(name);
                }
                finally
                {
                    buildingPrefab = false;
                }
                if (prefab != null) prefabs[name] = prefab;
            }
            return prefab;
        }

        /// <summary>
        /// Copies the object with its children and components; references into the copied tree
        /// point at the copies. The copy is named NAME(Clone).
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every instance field not marked NonSerialized is copied, private ones
                        // included; Unity's Instantiate copies only public or SerializeField
                        // fields of serializable types.
                        if (!f.IsNotSerialized) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            WakeUp(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.owner, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>Boxes of two enabled colliders, at least one a trigger, that start to overlap.</summary>
        static void CheckTriggers()
        {
            List<BoxCollider2D> boxes = AllObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<BoxCollider2D>()).Where(b => b.enabled)
                .OrderBy(b => b.owner.serial).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D a, BoxCollider2D b)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    // No Rigidbody2D is needed here; Unity sends trigger messages only when at
                    // least one of the two colliders has a Rigidbody2D.
                    if (a.owner == b.owner || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!overlaps.Contains((a, b))) entered.Add((a, b));
                }
            }
            overlaps = now;
            // Only entering is reported; Unity also sends OnTriggerStay2D and OnTriggerExit2D.
            foreach (var (a, b) in entered)
            {
                if (!a.enabled || !b.enabled) continue;
                foreach (MonoBehaviour m in a.owner.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", b);
                foreach (MonoBehaviour m in b.owner.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", a);
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.WorldPosition, pb = b.transform.WorldPosition;
            // Boxes use size alone, centred on the summed local positions; Unity scales a
            // BoxCollider2D by its transform, rotates it and shifts it by its offset.
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        /// <summary>The active object whose enabled box holds the world point; the one made last where several do.</summary>
        public static GameObject HitAt(float x, float y) =>
            AllObjects().Where(go => go.activeInHierarchy && go.components.OfType<BoxCollider2D>().Any(box =>
                box.enabled && Math.Abs(x - box.transform.WorldPosition.x) <= box.size.x / 2 && Math.Abs(y - box.transform.WorldPosition.y) <= box.size.y / 2))
                .OrderBy(go => go.serial).LastOrDefault();
    }
}
