// Stand-in for the Unity engine's GameObject: a named, tagged node of the scene tree holding
// components. Find makes blank "placeholder" objects for names nobody created (there is no
// scene file here), and GetComponent on a placeholder adds the blank component asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Transform ownTransform;
        bool active = true;
        internal bool isAsset;      // an Engine.Prefab (or its children): not in the scene
        internal bool keepOnLoad;   // DontDestroyOnLoad
        internal bool inScene;      // registered in the scene (and its by-name index)

        public override string name
        {
            get { return base.name; }
            set
            {
                if (inScene && !destroyed) Engine.IndexName(this, base.name, value);
                base.name = value;
            }
        }

        public string tag { get; set; } = "Untagged";

        // A blank object standing for one of the real scene's objects: GetComponent adds what it lacks.
        public bool isPlaceholder { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            Engine.RegisterTree(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // Not registered in the scene: the caller registers it (copies) or keeps it as an asset.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object gets a RectTransform that counts as one only once its isRect flag is
            // set; in Unity the Transform of a plain object is not a RectTransform at all.
            ownTransform = new RectTransform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (isAsset || destroyed) return;
            if (!was && now) Engine.ActivateTree(this);
            else if (was && !now) Engine.DeactivateTree(this);
        }

        internal void SetActiveSilently(bool value) { active = value; }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                // Asking for a RectTransform only sets that flag on the existing transform, where
                // Unity replaces the Transform with a new RectTransform.
                if (componentType == typeof(RectTransform)) ((RectTransform)ownTransform).isRect = true;
                return ownTransform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes<RequireComponent>(true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && FindComponent(needed) == null) AddComponent(needed);

            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            Engine.FillSerializedDefaults(c);
            if (!isAsset)
            {
                Engine.RegisterComponent(c);
                if (activeInHierarchy) Engine.AwakeAndEnable(c);
            }
            return c;
        }

        Component FindComponent(Type type)
        {
            if (type == typeof(RectTransform))
                return ((RectTransform)ownTransform).isRect ? ownTransform : null;
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            Component found = FindComponent(type);
            if (found != null || !isPlaceholder || destroyed) return found;
            Type concrete = BlankTypeFor(type);
            return concrete == null ? null : AddComponent(concrete);
        }

        // The type a placeholder adds when asked for an abstract engine type.
        static Type BlankTypeFor(Type type)
        {
            if (type == typeof(Renderer)) return typeof(MeshRenderer);
            if (type == typeof(Collider)) return typeof(BoxCollider);
            if (type == typeof(UI.Graphic)) return typeof(UI.Image);
            if (type == typeof(UI.Selectable)) return typeof(UI.Button);
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            return type;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t && (!(c is RectTransform) || typeof(T) != typeof(RectTransform) || ((RectTransform)c).isRect))
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parentTransform)
            {
                T[] found = t.gameObject.GetComponents<T>();
                if (found.Length > 0) return found[0];
            }
            return default(T);
        }

        // ---- messages ----

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }

        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

        // ---- finding objects by name, path or tag ----

        public static GameObject Find(string name)
        {
            GameObject found = Engine.FindByPath(name);
            if (found != null) return found;
            // Unity's Find gives null when nothing matches; here the missing end of the path is
            // made as placeholders, so only an empty name gives null.
            return Engine.MakePlaceholderPath(name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Tags are plain strings here: a tag that is not defined just finds nothing, where
            // Unity reports an error.
            return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
    }
}
