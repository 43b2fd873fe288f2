// Stand-in for the Unity engine's player loop (no Unity type has this name): the frame loop on a
// simulated clock, the scene registry, the life-cycle calls made by reflection (Awake, OnEnable,
// Start, Update ...), object lookup by name or path with blank placeholders, and Reset for tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- public: what the example and the tests use ----

        public static float deltaTime { get; set; } = 0.05f;

        // The last exception thrown by game code called from the engine (also written to stderr).
        public static Exception LastException { get; set; }

        // When true, such exceptions are rethrown to the caller of Step/AddComponent/... (for tests).
        public static bool ThrowExceptions { get; set; }

        public static IEnumerable<GameObject> Roots
        {
            get { return SceneObjects().Where(g => g.transform.parentTransform == null).ToArray(); }
        }

        // A blank prefab: an asset outside the scene, never found nor updated; Instantiate makes live copies.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, true) { isPlaceholder = true };
        }

        // One frame.
        public static void Step()
        {
            inFrame = true;
            try
            {
                frameCount++;
                time += deltaTime * Time.timeScale;
                StartPhase();
                // FixedUpdate runs exactly once per frame here, in step with Update; Unity runs it
                // zero or more times per frame on its own fixed timestep.
                Phase("FixedUpdate");
                Phase("Update");
                Coroutines.Resume(false);
                Phase("LateUpdate");
                Coroutines.Resume(true);
                DoPendingDestroys();
                SceneManagement.SceneManager.DoPendingLoad();
            }
            finally
            {
                inFrame = false;
            }
        }

        // Steps frames until that much simulated time has passed.
        public static void Run(float seconds)
        {
            // The 1e-4 absorbs float rounding, so a quotient such as 20.00001 still gives 20
            // frames, not 21.
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        // Destroys every object (assets too), stops coroutines and tweens, time back to 0.
        // PlayerPrefs are kept, like the device keeps them between two runs of the game.
        public static void Reset()
        {
            bool rethrow = ThrowExceptions;
            ThrowExceptions = false;
            try
            {
                foreach (GameObject go in allObjects.OfType<GameObject>().Where(g => g.transform.parentTransform == null).ToArray())
                    DestroyGameObject(go);
                foreach (Object o in allObjects.ToArray()) o.destroyed = true;
            }
            finally
            {
                ThrowExceptions = rethrow;
            }
            allObjects.Clear();
            sceneObjects.Clear();
            sceneComponents.Clear();
            sceneUpdatables.Clear();
            sceneByName.Clear();
            pendingDestroys.Clear();
            Coroutines.Clear();
            SceneManagement.SceneManager.ResetState();
            iTween.ResetState();
            PhotonNetwork.Reset();
            PhotonView.sent.Clear();
            HedgehogTeam.EasyTouch.EasyTouch.ResetState();
            Social.ResetState();
            Handheld.lastMovie = null;
            Input.ResetState();
            Time.timeScale = 1f;
            time = 0;
            frameCount = 0;
            LastException = null;
        }

        // ---- internal state ----

        internal static double time;
        internal static int frameCount;
        internal static bool inFrame;

        internal static readonly HashSet<Object> allObjects = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<Component> sceneComponents = new List<Component>();
        static readonly List<Component> sceneUpdatables = new List<Component>();   // scripts and IFrameUpdate parts
        static readonly Dictionary<string, List<GameObject>> sceneByName = new Dictionary<string, List<GameObject>>();
        static bool needPurge;

        internal class PendingDestroy
        {
            public Object target;
            public double time;
        }
        internal static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();

        internal static GameObject[] SceneObjects()
        {
            Purge();
            return sceneObjects.ToArray();
        }

        internal static Component[] SceneComponents()
        {
            Purge();
            return sceneComponents.ToArray();
        }

        static Component[] SceneUpdatables()
        {
            Purge();
            return sceneUpdatables.ToArray();
        }

        internal static void RegisterComponent(Component c)
        {
            sceneComponents.Add(c);
            if (c is MonoBehaviour || c is IFrameUpdate) sceneUpdatables.Add(c);
        }

        static void Purge()
        {
            if (!needPurge) return;
            needPurge = false;
            sceneObjects.RemoveAll(g => g.destroyed);
            sceneComponents.RemoveAll(c => c.destroyed);
            sceneUpdatables.RemoveAll(c => c.destroyed);
        }

        // Adds a new object tree to the scene (not its life-cycle calls).
        internal static void RegisterTree(GameObject go)
        {
            if (go.isAsset) return;
            sceneObjects.Add(go);
            go.inScene = true;
            IndexName(go, null, go.name);
            foreach (Component c in go.components) RegisterComponent(c);
            foreach (Transform child in go.transform.children) RegisterTree(child.gameObject);
        }

        // Keeps the by-name index of scene objects up to date (null: not indexed / removed).
        internal static void IndexName(GameObject go, string oldName, string newName)
        {
            List<GameObject> list;
            if (oldName != null && sceneByName.TryGetValue(oldName, out list)) RemoveSame(list, go);
            if (newName == null) return;
            if (!sceneByName.TryGetValue(newName, out list)) sceneByName[newName] = list = new List<GameObject>();
            list.Add(go);
        }

        // Removes that very object (List.Remove would use Unity's equality, where destroyed objects equal null).
        internal static void RemoveSame<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        // ---- the frame's phases ----

        static void StartPhase()
        {
            foreach (Component c in SceneUpdatables())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.started || !mb.awoken || !Runs(mb)) continue;
                mb.started = true;
                object result = Message(mb, "Start");
                if (result is System.Collections.IEnumerator routine && Runs(mb)) mb.StartCoroutine(routine);
            }
        }

        static void Phase(string method)
        {
            foreach (Component c in SceneUpdatables())
            {
                if (c is MonoBehaviour mb)
                {
                    MethodInfo m = FindMethod(c.GetType(), method, 0);
                    if (m != null && mb.started && Runs(mb)) Call(mb, m, null);
                }
                else if (method == "Update" && c is IFrameUpdate u && Runs(c))
                {
                    try { u.FrameUpdate(); }
                    catch (Exception e) { Report(e); }
                }
            }
        }

        static bool Runs(Component c)
        {
            if (c.destroyed || c.gameObject == null || !c.gameObject.activeInHierarchy) return false;
            return !(c is Behaviour b) || b.enabled;
        }

        static void DoPendingDestroys()
        {
            foreach (PendingDestroy p in pendingDestroys.ToArray())
            {
                // The 1e-6 tolerance keeps float rounding from pushing a delayed destroy to the
                // next frame.
                if (p.time > time + 1e-6) continue;
                pendingDestroys.Remove(p);
                Object.DestroyImmediate(p.target);
            }
        }

        // ---- life cycle ----

        static object Message(Component c, string method)
        {
            if (!(c is MonoBehaviour)) return null;
            MethodInfo m = FindMethod(c.GetType(), method, 0);
            return m == null ? null : Call(c, m, null);
        }

        static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.enabled; }

        internal static void AwakeAndEnable(Component c)
        {
            if (c.destroyed || c.gameObject.isAsset) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Message(c, "Awake");
            }
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.live && IsEnabled(c))
            {
                c.live = true;
                Message(c, "OnEnable");
            }
        }

        // The object has just become active in the hierarchy.
        internal static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) return;
                AwakeAndEnable(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) ActivateTree(child.gameObject);
        }

        // The object has just stopped being active in the hierarchy.
        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.live)
                {
                    c.live = false;
                    Message(c, "OnDisable");
                }
                if (c is MonoBehaviour mb) Coroutines.StopAll(mb, false);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (b.destroyed || go == null || go.isAsset || !b.awoken || !go.activeInHierarchy) return;
            if (b.enabled && !b.live)
            {
                b.live = true;
                Message(b, "OnEnable");
            }
            else if (!b.enabled && b.live)
            {
                b.live = false;
                Message(b, "OnDisable");
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            if (!go.isAsset && go.activeInHierarchy) DeactivateTree(go);
            var tree = new List<GameObject>();
            CollectTree(go, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c.awoken && !c.destroyed) Message(c, "OnDestroy");
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb, true);
                    MarkDestroyed(c);
                }
                MarkDestroyed(g);
            }
            go.transform.Detach();
        }

        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children) CollectTree(child.gameObject, tree);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.live)
            {
                c.live = false;
                Message(c, "OnDisable");
            }
            if (c.awoken) Message(c, "OnDestroy");
            if (c is MonoBehaviour mb) Coroutines.StopAll(mb, true);
            RemoveSame(c.gameObject.components, c);
            MarkDestroyed(c);
        }

        internal static void MarkDestroyed(Object o)
        {
            if (o is GameObject go && go.inScene && !go.destroyed) IndexName(go, go.name, null);
            o.destroyed = true;
            allObjects.Remove(o);
            needPurge = true;
        }

        // Like Unity's serializer: public string, array and List fields are never null.
        internal static void FillSerializedDefaults(Component c)
        {
            // Only public fields are filled; Unity's serializer also fills private fields marked
            // SerializeField, which stay null here.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        // ---- calling game code ----

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // An instance method of a script by name and parameter count, any visibility, bases included.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Report(e);
            }
            return null;
        }

        // Game code failed: written to stderr like Unity's console, kept, rethrown if asked.
        internal static void Report(Exception e)
        {
            if (!ReferenceEquals(e, LastException))
            {
                LastException = e;
                Console.Error.WriteLine("Exception: " + e);
            }
            if (ThrowExceptions) ExceptionDispatchInfo.Capture(e).Throw();
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                Type t = c.GetType();
                MethodInfo m = hasValue ? FindMethod(t, methodName, 1) ?? FindMethod(t, methodName, 0)
                                        : FindMethod(t, methodName, 0) ?? FindMethod(t, methodName, 1);
                if (m == null) continue;
                received = true;
                Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- lookup by name or path ----

        // An object whose name and parents' names end with the path ("/a/b": a is a root);
        // active objects first, then inactive ones.
        internal static GameObject FindByPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            GameObject inactive = null;
            List<GameObject> named;
            if (!sceneByName.TryGetValue(parts[parts.Length - 1], out named)) return null;
            foreach (GameObject g in named.ToArray())
            {
                if (g.destroyed || !PathMatches(g, parts, rooted)) continue;
                if (g.activeInHierarchy) return g;
                if (inactive == null) inactive = g;
            }
            // Unity's GameObject.Find returns only active objects; here an inactive match is
            // returned when no active one matches.
            return inactive;
        }

        static bool PathMatches(GameObject g, string[] parts, bool rooted)
        {
            Transform t = g.transform;
            for (int i = parts.Length - 2; i >= 0; i--)
            {
                t = t.parentTransform;
                if (t == null || t.name != parts[i]) return false;
            }
            return !rooted || t.parentTransform == null;
        }

        // Makes the missing end of a path as blank placeholders, under the deepest part that exists.
        internal static GameObject MakePlaceholderPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            for (int k = parts.Length - 1; k >= 1; k--)
            {
                // For "a/b/c" where only "a" exists, k=2 finds no "a/b", k=1 finds "a", and blank
                // "b" and "c" are made under it; if no prefix exists, the whole path is made from
                // the root.
                GameObject prefix = FindByPath((rooted ? "/" : "") + string.Join("/", parts, 0, k));
                if (prefix != null) return MakePlaceholders(prefix.transform, parts, k);
            }
            return MakePlaceholders(null, parts, 0);
        }

        internal static GameObject MakePlaceholders(Transform parent, string[] parts, int from)
        {
            GameObject last = null;
            for (int i = from; i < parts.Length; i++)
            {
                // Children of a prefab stay assets, so RegisterTree keeps placeholders made under
                // a prefab out of the scene.
                bool asset = parent != null && parent.gameObject.isAsset;
                last = new GameObject(parts[i], asset) { isPlaceholder = true };
                if (parent != null) last.transform.AttachTo(parent);
                RegisterTree(last);
                parent = last.transform;
            }
            return last;
        }
    }

    // Engine parts that move things each frame without being scripts (Rigidbody, NavMeshAgent).
    internal interface IFrameUpdate
    {
        void FrameUpdate();
    }
}
