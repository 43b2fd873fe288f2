// Stand-in for the Unity engine's physics: colliders as axis-aligned boxes, Physics.Raycast
// against them, a Rigidbody whose velocity moves it (no collisions), and a NavMeshAgent that
// walks straight toward its destination. No real physics.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        // This box of an object's own space in the world: centre through the transform, size scaled, rotation ignored.
        internal Bounds InWorld(Transform transform)
        {
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // The box in the object's own space.
        internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.one); }

        public Bounds bounds
        {
            get { return LocalBounds().InWorld(transform); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds LocalBounds() { return new Bounds(center, size); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        internal override Bounds LocalBounds() { return new Bounds(center, Vector3.one * (2f * radius)); }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override Bounds LocalBounds()
        {
            Mesh mesh = sharedMesh;
            if (mesh == null)
            {
                MeshFilter filter = gameObject.GetComponent<MeshFilter>();
                if (filter != null) mesh = filter.sharedMesh;
            }
            return mesh == null ? base.LocalBounds() : mesh.LocalBounds();
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }

        // The nearest enabled collider on an active object whose world box the ray enters.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Component c in Engine.SceneComponents())
            {
                Collider col = c as Collider;
                if (col == null || col.destroyed || !col.enabled || !col.gameObject.activeInHierarchy) continue;
                float distance;
                if (!Enters(ray, col.bounds, out distance) || distance > maxDistance || distance >= best) continue;
                best = distance;
                // Unity's hit also gives the surface normal; this stub works out none and fills in
                // only the collider, distance and point.
                hitInfo = new RaycastHit { collider = col, distance = distance, point = ray.GetPoint(distance) };
            }
            return hitInfo.collider != null;
        }

        // Slab test: where the ray enters the box (not when it starts inside).
        static bool Enters(Ray ray, Bounds box, out float distance)
        {
            distance = 0f;
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, min = box.min, max = box.max;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return false;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                tEnter = Math.Max(tEnter, Math.Min(t1, t2));
                tExit = Math.Min(tExit, Math.Max(t1, t2));
            }
            if (tEnter > tExit || tEnter < 0f) return false;
            distance = tEnter;
            return true;
        }
    }

    public class Rigidbody : Component, IFrameUpdate
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        /// <summary>
        /// Unity's Rigidbody starts with gravity on; this stub starts with it off until it is set.
        /// </summary>
        public bool useGravity { get; set; }
        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Unity gathers forces and applies them at its next physics step, with Force mode
            // spread over the fixed time step; this stub changes velocity at once and uses the
            // frame's Time.deltaTime.
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
                default: velocity += force * Time.deltaTime / mass; break;
            }
        }

        public void AddRelativeForce(Vector3 force) { AddRelativeForce(force, ForceMode.Force); }

        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

        // No torque here: the force acts as if at the centre.
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }

        /// <summary>
        /// Unity moves bodies in fixed physics steps; this stub moves them once per frame by that
        /// frame's delta time.
        /// </summary>
        void IFrameUpdate.FrameUpdate()
        {
            if (isKinematic) return;
            if (useGravity) velocity += new Vector3(0f, -9.81f, 0f) * Time.deltaTime;
            if (velocity != Vector3.zero) transform.position += velocity * Time.deltaTime;
        }
    }

    public class NavMeshAgent : Behaviour, IFrameUpdate
    {
        Vector3 target;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool hasPath { get; private set; }
        public bool isStopped { get; set; }

        public Vector3 destination
        {
            get { return target; }
            set { SetDestination(value); }
        }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            isStopped = false;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        public void ResetPath() { hasPath = false; }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }

        // Straight toward the destination at speed; the path ends on arrival.
        void IFrameUpdate.FrameUpdate()
        {
            if (!hasPath || isStopped) return;
            Vector3 pos = transform.position;
            float distance = Vector3.Distance(pos, target);
            float step = speed * Time.deltaTime;
            // Unity's agent also accelerates, brakes and turns the object to face its way; this
            // stub moves at full speed from the start and leaves rotation alone.
            if (distance - step <= stoppingDistance)
            {
                transform.position = Vector3.MoveTowards(pos, target, Math.Max(0f, distance - stoppingDistance));
                hasPath = false;
            }
            else
            {
                transform.position = Vector3.MoveTowards(pos, target, step);
            }
        }
    }
}
