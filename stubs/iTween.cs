// Stand-in for the iTween library (tweens driven by a hash of named arguments): MoveTo, ScaleTo,
// ValueTo as real tweens on the engine's clock, each one a component on the tweened object that
// calls its onupdate/oncomplete methods by name; Stop; PointOnPath along a smooth path.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // The arguments of every running tween (with "type" and "target" added).
    public static List<Hashtable> tweens = new List<Hashtable>();

    Hashtable args;
    string type;            // "move", "scale" or "value"
    float duration, delay, elapsed;
    bool began, finished, isLocal;
    Func<float, float> ease;
    object from, to;        // Vector3 for move/scale; Vector3, Vector2 or float for value

    // ---- building the arguments ----

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return table;
    }

    static Hashtable Lowered(Hashtable args)
    {
        var table = new Hashtable();
        foreach (DictionaryEntry e in args) table[e.Key.ToString().ToLowerInvariant()] = e.Value;
        return table;
    }

    // ---- the tweens ----

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

    static void Launch(GameObject target, Hashtable args, string type)
    {
        if (target == null) return;
        args = Lowered(args);
        args["type"] = type;
        args["target"] = target;
        // A new move or scale replaces the one of the same kind running on that object.
        if (type != "value")
            foreach (iTween other in target.GetComponents<iTween>())
                if (other.type == type && !other.finished) other.Halt();

        // Keys such as looptype, speed, onstart, ignoretimescale and orienttopath are never read,
        // so the tween always runs once on the scaled clock, unlike iTween, which acts on them.
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.type = type;
        tween.duration = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.isLocal = args["islocal"] is bool local && local;
        tween.ease = Ease(args["easetype"]);
        tweens.Add(args);
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        object v = args[key];
        return v == null ? otherwise : Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    static Func<float, float> Ease(object easeType)
    {
        // Only three named curves are known; any other name, or none, gives linear, while iTween
        // has many more curves and defaults to easeOutExpo.
        switch (easeType == null ? "linear" : easeType.ToString())
        {
            case "easeInQuad": return t => t * t;
            case "easeOutQuad": return t => -t * (t - 2f);
            case "easeInOutQuad": return t => t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            default: return t => t;
        }
    }

    void Update()
    {
        if (finished || args == null) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay - 1e-5f) return;
        if (!began)
        {
            began = true;
            Begin();
        }
        float t = duration <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
        if (elapsed - delay >= duration - 1e-5f) t = 1f;
        Apply(ease(t));
        if (t >= 1f) Complete();
    }

    // Start and end values, taken when the tween starts (after its delay).
    void Begin()
    {
        if (type == "move")
        {
            Vector3 current = isLocal ? transform.localPosition : transform.position;
            from = current;
            to = Target(current, "position", p => isLocal ? p.localPosition : p.position);
        }
        else if (type == "scale")
        {
            from = transform.localScale;
            to = Target(transform.localScale, "scale", p => p.localScale);
        }
        else
        {
            from = args["from"];
            to = args["to"];
        }
    }

    Vector3 Target(Vector3 current, string key, Func<Transform, Vector3> ofTransform)
    {
        Vector3 target = current;
        object v = args[key];
        if (v is Vector3 vector) target = vector;
        else if (v is Transform tr) target = ofTransform(tr);
        if (args.ContainsKey("x")) target.x = Number(args, "x", 0f);
        if (args.ContainsKey("y")) target.y = Number(args, "y", 0f);
        if (args.ContainsKey("z")) target.z = Number(args, "z", 0f);
        return target;
    }

    void Apply(float k)
    {
        if (type == "move")
        {
            Vector3 p = Unclamped((Vector3)from, (Vector3)to, k);
            if (isLocal) transform.localPosition = p; else transform.position = p;
        }
        else if (type == "scale")
        {
            transform.localScale = Unclamped((Vector3)from, (Vector3)to, k);
        }
        else
        {
            object value;
            if (from is Vector3 a && to is Vector3 b) value = Unclamped(a, b, k);
            else if (from is Vector2 a2 && to is Vector2 b2) value = (Vector2)Unclamped(a2, b2, k);
            else
            {
                // Color and Rect values, which iTween's ValueTo also tweens, reach this branch,
                // where the conversion to float fails.
                float fa = Convert.ToSingle(from), fb = Convert.ToSingle(to);
                value = fa + (fb - fa) * k;
            }
            Callback("onupdate", value, true);
        }
    }

    static Vector3 Unclamped(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }

    void Complete()
    {
        Halt();
        Callback("oncomplete", args["oncompleteparams"], args.ContainsKey("oncompleteparams"));
    }

    void Callback(string key, object value, bool withValue)
    {
        string method = args[key] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = args[key + "target"] as GameObject;
        if (target == null) target = gameObject;
        if (withValue) target.SendMessage(method, value);
        else target.SendMessage(method);
    }

    // Ends the tween where it is: out of the list, component removed at the end of the frame.
    void Halt()
    {
        finished = true;
        tweens.Remove(args);
        Destroy(this);
    }

    void OnDestroy()
    {
        finished = true;
        tweens.Remove(args);
    }

    public static void Stop()
    {
        foreach (Hashtable h in tweens.ToArray()) StopTween(h);
        tweens.Clear();
    }

    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>()) if (!t.finished) t.Halt();
    }

    public static void StopByName(string name)
    {
        foreach (Hashtable h in tweens.ToArray())
            if (h["name"] as string == name) StopTween(h);
    }

    static void StopTween(Hashtable h)
    {
        GameObject target = h["target"] as GameObject;
        if (target == null) { tweens.Remove(h); return; }
        foreach (iTween t in target.GetComponents<iTween>())
            if (ReferenceEquals(t.args, h)) t.Halt();
        tweens.Remove(h);
    }

    internal static void ResetState() { tweens.Clear(); }

    // ---- paths ----

    public static Vector3 PointOnPath(Transform[] path, float percent)
    {
        var points = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++) points[i] = path[i].position;
        return PointOnPath(points, percent);
    }

    // A point at that fraction (0..1) of a Catmull-Rom curve through the points.
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path == null || path.Length == 0) return Vector3.zero;
        if (path.Length == 1) return path[0];
        // Control points: the path with its ends extended.
        var pts = new Vector3[path.Length + 2];
        Array.Copy(path, 0, pts, 1, path.Length);
        pts[0] = path[0] + (path[0] - path[1]);
        pts[pts.Length - 1] = path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);

        float t = Mathf.Clamp01(percent);
        int sections = pts.Length - 3;
        int current = Math.Min((int)Math.Floor(t * sections), sections - 1);
        float u = t * sections - current;
        Vector3 a = pts[current], b = pts[current + 1], c = pts[current + 2], d = pts[current + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
                     + (2f * a - 5f * b + 4f * c - d) * (u * u)
                     + (-a + c) * u
                     + 2f * b);
    }
}
