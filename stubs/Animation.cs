// Stand-in for the Unity engine's animation components: Animator keeps the parameter values it is
// given (bool, int, float, triggers) for inspection; Animation keeps the last clip played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Every parameter set so far, by name: bool, int, float, or bool for a trigger (true = set).
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        public void SetTrigger(string name) { parameters[name] = true; triggers.Add(name); }
        public void ResetTrigger(string name) { parameters[name] = false; triggers.Add(name); }

        // True when the trigger was set and not reset since.
        public bool GetTrigger(string name) { return triggers.Contains(name) && GetBool(name); }

        // "name=value" for every parameter, sorted by name, for display.
        public string Describe()
        {
            var names = new List<string>(parameters.Keys);
            names.Sort(System.StringComparer.Ordinal);
            var parts = new List<string>();
            foreach (string n in names)
            {
                object v = parameters[n];
                string text = v is bool b ? (b ? "true" : "false") : System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                parts.Add((triggers.Contains(n) ? "trigger " : "") + n + "=" + text);
            }
            return string.Join(", ", parts);
        }
    }

    public class Animation : Behaviour
    {
        public string lastPlayed { get; private set; }
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            isPlaying = true;
            return true;
        }
    }
}
