// Stand-in for the Unity engine's coroutines: Coroutine, WaitForSeconds, WaitForEndOfFrame,
// AsyncOperation, and the scheduler that resumes them on the engine's simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;     // when started by name
        internal bool isInvoke;         // made by MonoBehaviour.Invoke
        internal bool done;

        // What it waits for before its next step.
        internal int resumeFrame;
        internal double resumeTime;
        internal bool endOfFrame;
        internal Coroutine child;
        internal AsyncOperation operation;

        internal Coroutine parent;      // the coroutine waiting for this one to end
        internal bool startingChild;    // running a nested routine's first step

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void StartInvoke(MonoBehaviour owner, string methodName, float delay)
        {
            var c = new Coroutine { owner = owner, routine = InvokeLater(owner, methodName, delay), isInvoke = true };
            running.Add(c);
            Advance(c);
        }

        static IEnumerator InvokeLater(MonoBehaviour owner, string methodName, float delay)
        {
            yield return new WaitForSeconds(delay);
            var m = Engine.FindMethod(owner.GetType(), methodName, 0);
            if (m == null) Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
            else Engine.Call(owner, m, null);
        }

        // Runs the routine up to its next yield and notes what it waits for.
        static void Advance(Coroutine c)
        {
            c.resumeFrame = 0;
            c.resumeTime = 0;
            c.endOfFrame = false;
            c.child = null;
            c.operation = null;

            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Finish(c);
                Engine.Report(e);
                return;
            }
            if (!more || c.done)
            {
                Finish(c);
                return;
            }

            int nextFrame = Engine.frameCount + 1;
            object value = c.routine.Current;
            switch (value)
            {
                case WaitForSeconds w:
                    c.resumeFrame = nextFrame;
                    c.resumeTime = Engine.time + w.seconds;
                    break;
                case WaitForEndOfFrame _:
                    c.endOfFrame = true;
                    c.resumeFrame = Engine.inFrame ? Engine.frameCount : nextFrame;
                    break;
                case Coroutine other:
                    if (other.done) c.resumeFrame = nextFrame;
                    else { c.child = other; other.parent = c; }
                    break;
                case IEnumerator nested:
                    var sub = new Coroutine { owner = c.owner, routine = nested, parent = c };
                    c.child = sub;
                    running.Add(sub);
                    c.startingChild = true;
                    Advance(sub);
                    c.startingChild = false;
                    if (sub.done)
                    {
                        c.child = null;
                        c.resumeFrame = nextFrame;
                    }
                    break;
                case AsyncOperation op:
                    c.operation = op;
                    c.resumeFrame = nextFrame;
                    break;
                default: // null or any other value: the next frame
                    c.resumeFrame = nextFrame;
                    break;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            Coroutine p = c.parent;
            if (p != null && !p.done && p.child == c)
            {
                p.child = null;
                if (p.startingChild) return;
                if (OwnerAlive(p)) Advance(p);
                else Stop(p);
            }
        }

        static bool OwnerAlive(Coroutine c)
        {
            MonoBehaviour o = c.owner;
            if (o.destroyed || o.gameObject == null || o.gameObject.destroyed) return false;
            return c.isInvoke || o.gameObject.activeInHierarchy;
        }

        // Called by the engine each frame: once for the ordinary waits, once at the end of the frame.
        internal static void Resume(bool endOfFramePhase)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done) continue;
                if (!OwnerAlive(c)) { Stop(c); continue; }
                if (c.endOfFrame != endOfFramePhase || c.child != null) continue;
                if (Engine.frameCount < c.resumeFrame) continue;
                if (c.resumeTime > Engine.time + 1e-6) continue;
                if (c.operation != null && !c.operation.isDone) continue;
                Advance(c);
            }
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null || c.done) return;
            c.done = true;
            running.Remove(c);
            // One waiting for it goes on at the next frame rather than wait forever.
            Coroutine p = c.parent;
            if (p != null && !p.done && p.child == c)
            {
                p.child = null;
                p.resumeFrame = Engine.frameCount + 1;
            }
        }

        internal static void StopAll(MonoBehaviour owner, bool invokesToo)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && (invokesToo || !c.isInvoke)).ToArray()) Stop(c);
        }

        internal static void StopByName(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && c.methodName == methodName).ToArray()) Stop(c);
        }

        internal static void StopRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && c.routine == routine).ToArray()) Stop(c);
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && c.isInvoke).ToArray()) Stop(c);
        }
    }
}
