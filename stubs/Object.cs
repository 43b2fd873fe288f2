// Stand-in for the Unity engine's Object: the base of every engine thing (GameObject, Component,
// assets). Gives Unity's "fake null" (a destroyed object equals null and is false), Destroy,
// Instantiate (copy of an object tree with its components) and the scene-wide Find helpers.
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
        int instanceId;
        string objectName = "";
        internal bool destroyed;

        public Object()
        {
            instanceId = ++lastId;
            Engine.allObjects.Add(this);
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() { return instanceId; }

        /// <summary>
        /// Unity's ToString adds the type in brackets after the name; this stub gives the name
        /// alone.
        /// </summary>
        public override string ToString() { return name; }

        public override int GetHashCode() { return instanceId; }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            Object o = other as Object;
            return o != null && this == o;
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Destroy ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.pendingDestroys.Add(new Engine.PendingDestroy { target = obj, time = Engine.time + t });
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) Engine.DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Can't destroy a Transform: destroy its GameObject instead.");
            else if (obj is Component c) Engine.DestroyComponent(c);
            else Engine.MarkDestroyed(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c) go = c.gameObject;
            // Unity applies DontDestroyOnLoad only to a root object or a component on one, and
            // warns otherwise; this stub marks the root of the given object's tree instead.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return Copier.Copy(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Copier.Copy(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Copier.Copy(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Copier.Copy(original, null, false, Vector3.zero, Quaternion.identity);
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++lastId;
            copy.destroyed = false;
            Engine.allObjects.Add(copy);
            return copy;
        }
    }

    // Copies an object tree for Instantiate, like Unity's clone: every component with its field
    // values, then references into the copied tree are pointed at the copies.
    internal static class Copier
    {
        internal static Object Copy(Object original, Transform parent, bool placeAt, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject sourceRoot = original as GameObject;
            if (sourceRoot == null && original is Component comp) sourceRoot = comp.gameObject;

            if (sourceRoot == null)
            {
                // A plain asset (Material, Mesh, Sprite ...): a field-by-field copy with new arrays.
                Object asset = original.ShallowCopy();
                foreach (FieldInfo f in AllFields(asset.GetType()))
                    f.SetValue(asset, CopyValue(f.GetValue(asset), null));
                asset.name = original.name + "(Clone)";
                return asset;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copyRoot = CopyTree(sourceRoot, map);
            copyRoot.name = sourceRoot.name + "(Clone)";

            // Remap references and give every copied component its own lists and arrays.
            foreach (var pair in map.ToList())
            {
                if (!(pair.Value is Component c) || c is Transform) continue;
                // Here every instance field of the copy keeps the original's value, including
                // private and unserialized ones. Unity's clone carries over only serialized
                // fields, so the rest start from their initial values there.
                foreach (FieldInfo f in AllFields(c.GetType()))
                    f.SetValue(c, CopyValue(f.GetValue(c), map));
                Engine.FillSerializedDefaults(c);
            }

            Transform t = copyRoot.transform;
            if (parent != null) t.SetParent(parent, false);
            if (placeAt)
            {
                t.position = position;
                t.rotation = rotation;
            }

            Engine.RegisterTree(copyRoot);
            if (copyRoot.activeInHierarchy) Engine.ActivateTree(copyRoot);

            if (original is Component) return map[original];
            return copyRoot;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.isPlaceholder = source.isPlaceholder;
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;

            RectTransform st = (RectTransform)source.transform, ct = (RectTransform)copy.transform;
            ct.CopyLocalValues(st);
            map[st] = ct;

            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)c.ShallowCopy();
                cc.ResetEngineState(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.AttachTo(ct);
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o)
                return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++)
                    if (result.GetValue(i) is Object e) result.SetValue(CopyValue(e, map), i);
                return result;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)value) list.Add(CopyValue(e, map));
                return list;
            }
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Dictionary<,>) || type.GetGenericTypeDefinition() == typeof(HashSet<>)))
                return Activator.CreateInstance(type, value);
            if (value is Events.UnityEventBase ev) return ev.Copy();
            // Other class values, such as instances of a serializable class, are shared by the
            // original and the copy here, whereas Unity's clone gives the copy its own.
            return value;
        }

        // Instance fields of the type and its bases, leaving out the engine's own bookkeeping.
        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }
}
