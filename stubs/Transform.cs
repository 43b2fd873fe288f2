// Stand-in for the Unity engine's Transform and RectTransform: parent/children, local and world
// position, rotation and scale (real TRS math), lookup of children by name or path (missing ones
// are made as blank placeholders), and the UI's anchoredPosition / size.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        // ---- hierarchy ----

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentTransform)) return;
            if (parent != null && parent.IsChildOf(this))
            {
                Debug.LogError("SetParent: '" + parent.name + "' is a child of '" + name + "'.");
                return;
            }
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;

            Detach();
            if (parent != null) AttachTo(parent);

            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
            }

            bool nowActive = go.activeInHierarchy;
            if (go.isAsset || go.destroyed) return;
            if (!wasActive && nowActive) Engine.ActivateTree(go);
            else if (wasActive && !nowActive) Engine.DeactivateTree(go);
        }

        // Plain re-linking, local values kept, no life-cycle calls.
        internal void AttachTo(Transform parent)
        {
            parentTransform = parent;
            parent.children.Add(this);
        }

        internal void Detach()
        {
            if (parentTransform is object) Engine.RemoveSame(parentTransform.children, this);
            parentTransform = null;
        }

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
                if (ReferenceEquals(t, parent)) return true;
            return false;
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null) t = t.parentTransform;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public int GetSiblingIndex()
        {
            // Without a parent this gives 0, and SetSiblingIndex does nothing, whereas Unity keeps
            // and changes the order of root objects in the scene by sibling index.
            return parentTransform == null ? 0 : parentTransform.children.FindIndex(t => ReferenceEquals(t, this));
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            List<Transform> list = parentTransform.children;
            Engine.RemoveSame(list, this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // A child by name or "a/b/c" path; a missing one is made as a blank placeholder.
        public Transform Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Trim('/').Split('/');
            Transform t = this;
            for (int i = 0; i < parts.Length; i++)
            {
                Transform next = null;
                foreach (Transform child in t.children)
                    if (!child.destroyed && child.name == parts[i]) { next = child; break; }
                // A name that is not found makes blank placeholder objects for the rest of the
                // path and returns the last of them, where Unity's Find returns null; only a null
                // name gives null here.
                if (next == null) return Engine.MakePlaceholders(t, parts, i).transform;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, point);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(Divide(v.x, localScl.x), Divide(v.y, localScl.y), Divide(v.z, localScl.z));
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

        // ---- moving ----

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRot = localRot * q;
            else rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }

    // Every GameObject's transform is one of these; it counts as a RectTransform component only when
    // asked for (AddComponent<RectTransform>, new GameObject(name, typeof(RectTransform)), or a placeholder).
    public sealed class RectTransform : Transform
    {
        internal bool isRect;

        /// <summary>
        /// Stored apart from localPosition here, so setting one leaves the other unchanged, unlike
        /// Unity, where anchoredPosition and the local position move together.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Rect rect
        {
            // There is no pivot or anchors here, so the rect is always centred on the origin and
            // sized by sizeDelta, while in Unity it depends on the pivot and, with stretched
            // anchors, on the parent's size.
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
            // Unity's rect is read-only; this setter copies only its width and height into
            // sizeDelta.
            set { sizeDelta = new Vector2(value.width, value.height); }
        }

        internal void CopyLocalValues(RectTransform source)
        {
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
            anchoredPosition = source.anchoredPosition;
            sizeDelta = source.sizeDelta;
            isRect = source.isRect;
        }
    }
}
