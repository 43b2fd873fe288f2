// The player's input, one command a line, passed on to the game as Unity and EasyTouch would:
// touches, swipes, pinches, UI buttons, sliders and fields; plus waiting and looking at the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns one line of player input into calls on the game as Unity and EasyTouch would make them,
/// and returns any text the command shows. Execute splits the line on spaces and dispatches on the
/// first word; each handler finds its objects by hierarchy path through GameObject.Find. Handlers
/// that change input or the UI end with Engine.Step; pref changes PlayerPrefs only. The show and
/// screen commands only read state, assembling their reply in a StringBuilder and naming objects by
/// their full path from PathOf.
/// </summary>
public static class Commandes
{
    // Runs one command and answers what it shows (empty when it shows nothing).
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // rest keeps the argument text as typed, so a path with inner spaces survives: "tap
        // Canvas/Play  Button" gives "Canvas/Play  Button" with its double space, whereas the
        // commands below rebuild paths from the split words joined by single spaces.
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        switch (words[0])
        {
            case "tap": return Tap(rest);
            // Any words after the two offsets name an object; the object the screen ray actually
            // hits becomes the drag's picked object, which may be something in front of the named
            // one.
            case "drag": return Drag(Number(words[1]), Number(words[2]), words.Length > 3 ? Touch(Find(string.Join(" ", words.Skip(3))))?.pickedObject : null);
            case "pinch": return Pinch(Number(words[1]));
            // Two words mean the path alone, so the button's own onClick runs; three or more are
            // path, Component.Method and an optional argument made of all remaining words.
            case "click": return words.Length == 2 ? Press(words[1]) : Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
            case "set": return Set(words[1], string.Join(" ", words.Skip(2)));
            // Nothing is shown for a wait.
            case "wait": Engine.Run(Number(words[1])); return "";
            case "pref": return Pref(words[1], string.Join(" ", words.Skip(2)));
            case "show": return Show(rest);
            case "screen": return Screen();
            default: return "unknown command: " + words[0];
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    #region Touches
    static string Tap(string path)
    {
        // Touch answers null when the object is inactive or no enabled camera sees it, which
        // becomes the message below.
        Gesture gesture = Touch(Find(path));
        if (gesture == null)
        {
            return path + ": nothing is touched there";
        }
        EasyTouch.RaiseSimpleTap(gesture);
        Engine.Step();
        return "";
    }

    // A finger where the object shows on the screen: as EasyTouch, what the ray of an enabled camera meets first
    static Gesture Touch(GameObject target)
    {
        // An inactive object cannot be touched, so no camera is tried.
        if (!target.activeInHierarchy)
        {
            return null;
        }
        // Aims at the centre of the first collider's bounds, or at the pivot when there is no
        // collider.
        Collider collider = target.GetComponents<Collider>().FirstOrDefault();
        Vector3 point = collider != null ? collider.bounds.center : target.transform.position;
        foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
        {
            Vector3 screen = camera.WorldToScreenPoint(point);
            // z > 0 keeps points in front of the camera, x and y must fall inside the screen, and
            // the ray must hit some collider; otherwise the next enabled camera is tried.
            if (screen.z > 0 && screen.x >= 0 && screen.x <= UnityEngine.Screen.width && screen.y >= 0 && screen.y <= UnityEngine.Screen.height
                && Physics.Raycast(camera.ScreenPointToRay(screen), out RaycastHit hit))
            {
                // The pointer is moved to the same point, so code that reads the mouse sees the
                // touch where the gesture says.
                Input.mousePosition = screen;
                return new Gesture { pickedObject = hit.collider.gameObject, touchCount = 1, position = screen };
            }
        }
        return null;
    }

    // A swipe across the screen, over a few frames, maybe starting on an object
    static string Drag(float dx, float dy, GameObject picked)
    {
        // Every drag starts at the screen's centre, whatever object is picked.
        Vector2 start = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        const int frames = 10;
        Gesture gesture = new Gesture { touchCount = 1, startPosition = start, position = start, swipe = Direction(dx, dy), pickedObject = picked };
        EasyTouch.touchCount = 1;
        EasyTouch.RaiseDragStart(gesture);
        for (int i = 1; i <= frames; i++)
        {
            // Each of the 10 frames moves by an equal share: dx = 200 gives a delta of 20 and
            // positions centre + 20, + 40 … + 200.
            gesture.deltaPosition = new Vector2(dx / frames, dy / frames);
            gesture.position = start + new Vector2(dx * i / frames, dy * i / frames);
            gesture.deltaTime = Engine.deltaTime;
            EasyTouch.RaiseDrag(gesture);
            Engine.Step();
        }
        EasyTouch.RaiseDragEnd(gesture);
        // touchCount is back to 0 before the final step, as after a lifted finger.
        EasyTouch.touchCount = 0;
        Engine.Step();
        return "";
    }

    static EasyTouch.SwipeDirection Direction(float dx, float dy)
    {
        // A horizontal swipe needs dx more than twice dy: (100, 30) gives Right, while (50, 40)
        // falls through to the diagonals and gives UpRight.
        if (Math.Abs(dx) > 2 * Math.Abs(dy)) return dx > 0 ? EasyTouch.SwipeDirection.Right : EasyTouch.SwipeDirection.Left;
        if (Math.Abs(dy) > 2 * Math.Abs(dx)) return dy > 0 ? EasyTouch.SwipeDirection.Up : EasyTouch.SwipeDirection.Down;
        if (dx > 0) return dy > 0 ? EasyTouch.SwipeDirection.UpRight : EasyTouch.SwipeDirection.DownRight;
        // Zero or negative dx with zero or negative dy lands here, so (0, 0) gives DownLeft.
        return dy > 0 ? EasyTouch.SwipeDirection.UpLeft : EasyTouch.SwipeDirection.DownLeft;
    }

    static string Pinch(float delta)
    {
        // The whole pinch delta arrives in one event, followed by its end on the next step.
        Gesture gesture = new Gesture { touchCount = 2, deltaPinch = delta };
        EasyTouch.touchCount = 2;
        EasyTouch.RaisePinch(gesture);
        Engine.Step();
        EasyTouch.RaisePinchEnd(gesture);
        EasyTouch.touchCount = 0;
        Engine.Step();
        return "";
    }
    #endregion

    #region UI
    // A button wired to Component.Method, as the scene's button would be
    static string Click(string path, string target, string arg)
    {
        GameObject button = Find(path);
        if (!button.activeInHierarchy)
        {
            return path + " is not on the screen";
        }
        // target is "Component.Method"; parts[0] is the type's short name, parts[1] the method.
        string[] parts = target.Split('.');
        Type type = FindType(parts[0]);
        // the script on the button itself, else the scene's one
        Component component = button.GetComponents<Component>().FirstOrDefault(c => type.IsInstanceOfType(c))
            ?? UnityEngine.Object.FindObjectsOfType<Component>().First(c => type.IsInstanceOfType(c));
        // The first public method with that name taking no parameter, or exactly one when an
        // argument is given, is invoked; its one parameter type decides how the text is converted.
        MethodInfo method = type.GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        object[] args = arg == null ? new object[0] : new[] { Argument(method.GetParameters()[0].ParameterType, arg) };
        object result = method.Invoke(component, args);
        // A method that returns an IEnumerator is run as a coroutine on the component, as Unity
        // does for a button wired to one.
        if (result is System.Collections.IEnumerator routine)
        {
            ((MonoBehaviour)component).StartCoroutine(routine);
        }
        Engine.Step();
        return "";
    }

    // A button pressed: what it was wired to (in the scene, or by the game at run time) runs
    static string Press(string path)
    {
        GameObject button = Find(path);
        if (!button.activeInHierarchy)
        {
            return path + " is not on the screen";
        }
        // Runs whatever listeners the button's onClick holds at this moment, including those added
        // at run time.
        button.GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        return "";
    }

    static Type FindType(string name)
    {
        // The game's assembly is searched before Unity's, so a game type with the same short name
        // as a Unity type wins.
        foreach (Assembly assembly in new[] { typeof(UIManager).Assembly, typeof(Component).Assembly })
        {
            Type type = assembly.GetTypes().FirstOrDefault(t => t.Name == name);
            if (type != null)
            {
                return type;
            }
        }
        throw new ArgumentException("no component " + name);
    }

    static object Argument(Type type, string arg)
    {
        if (type == typeof(int)) return int.Parse(arg);
        if (type == typeof(float)) return Number(arg);
        // Only "true" and "1" count as true; any other text is false.
        if (type == typeof(bool)) return arg == "true" || arg == "1";
        if (type == typeof(string)) return arg;
        if (type == typeof(GameObject)) return Find(arg);
        if (type == typeof(Transform)) return Find(arg).transform;
        // For other types the named object's component of that type is passed.
        return Find(arg).GetComponent(type);
    }

    // A slider, toggle, dropdown or input field changed by the player
    static string Set(string path, string value)
    {
        GameObject go = Find(path);
        // All components are visited, so an object carrying several controls has each of them set.
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Slider slider:
                    slider.value = Number(value);
                    // The listeners get the value read back from the slider after the assignment.
                    slider.onValueChanged.Invoke(slider.value);
                    break;
                case Toggle toggle:
                    toggle.isOn = value == "true" || value == "1" || value == "on";
                    toggle.onValueChanged.Invoke(toggle.isOn);
                    break;
                case Dropdown dropdown:
                    dropdown.value = int.Parse(value);
                    dropdown.onValueChanged.Invoke(dropdown.value);
                    break;
                case InputField field:
                    // Only the text changes; no listener of the field is invoked.
                    field.text = value;
                    break;
            }
        }
        Engine.Step();
        return "";
    }

    static string Pref(string key, string value)
    {
        // "42" is stored as an integer, "4.2" or "abc" as a string, so the game must read the key
        // with the matching getter.
        if (int.TryParse(value, out int number))
        {
            PlayerPrefs.SetInt(key, number);
        }
        else
        {
            PlayerPrefs.SetString(key, value);
        }
        return "";
    }
    #endregion

    #region Looking
    // One object's state (looking adds nothing to it)
    static string Show(string path)
    {
        GameObject go = Find(path);
        StringBuilder sb = new StringBuilder();
        Vector3 p = go.transform.position;
        sb.Append(PathOf(go.transform)).Append(go.activeInHierarchy ? " (active)" : " (inactive)")
            .Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
        Vector3 turned = go.transform.eulerAngles;
        if (turned != Vector3.zero)
        {
            // The third format section prints "0" for any angle that rounds to zero, so 0.02 never
            // shows as "-0"; a rotation of exactly zero is left out.
            sb.Append(string.Format(CultureInfo.InvariantCulture, " turned ({0:0.#;-0.#;0}, {1:0.#;-0.#;0}, {2:0.#;-0.#;0})", turned.x, turned.y, turned.z));
        }
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Text text: sb.Append(" text: \"" + text.text + "\""); break;
                case Image image: sb.Append(" image: " + (image.sprite ? image.sprite.name : "none") + (image.enabled ? "" : " (disabled)")); break;
                case SpriteRenderer sr: sb.Append(" sprite: " + (sr.sprite ? sr.sprite.name : "none")); break;
                case Animator anim: sb.Append(" animator: " + anim.Describe()); break;
                case Camera cam: sb.Append(cam.enabled ? " camera on" : " camera off"); break;
                // Sources that have played nothing add no text.
                case AudioSource audio when audio.played.Count > 0: sb.Append(" played: " + string.Join(", ", audio.played.Select(clip => clip ? clip.name : "none"))); break;
                case PlayerClass pc:
                    sb.Append(" traveller: " + (pc.personnage ? "" + pc.personnage.nom : "none") + ", coins " + pc.piece + ", points " + pc.pointDeVictoire
                        + ", place " + pc.idStationOccupied + ", cards " + pc.collection.Count + (pc.isIA ? ", AI" : "") + (pc.isNeutre ? ", neutral" : ""));
                    break;
                case StationClass sc:
                    sb.Append(" place " + sc.id + ": " + sc.nom + ", " + sc.occupants.Count + "/" + sc.emplacements + " travellers" + (sc.isSelected ? ", selected" : ""));
                    break;
            }
        }
        // Only the first MeshFilter is read, and only a shared mesh with vertex colours adds the
        // alpha of each vertex.
        if (go.GetComponents<MeshFilter>().FirstOrDefault() is MeshFilter mf && mf.sharedMesh != null && mf.sharedMesh.colors.Length > 0)
        {
            sb.Append(" vertex alpha: " + string.Join(" ", mf.sharedMesh.colors.Select(c => c.a.ToString("0.##", CultureInfo.InvariantCulture))));
        }
        if (go.GetComponents<CameraScript>().Length > 0)
        {
            sb.Append(" at x " + go.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture));
        }
        // The typed or chosen values follow the state on the same line.
        return sb.ToString() + Values(go);
    }

    // What the player typed or chose: input fields, dropdowns, the travellers' names
    static string Values(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is InputField field) sb.Append(" input: \"" + field.text + "\"");
            if (c is Dropdown dropdown) sb.Append(" value: " + dropdown.value);
            if (c is PlayerManager pm)
            {
                for (int id = 0; id < pm.pseudosplayers.Length; id++)
                {
                    // Empty or null names are skipped, but ids keep their array index, so a gap
                    // shows as a missing number.
                    if (!string.IsNullOrEmpty(pm.pseudosplayers[id])) sb.Append(" name #" + id + ": \"" + pm.pseudosplayers[id] + "\"");
                }
            }
        }
        return sb.ToString();
    }

    // Every text on the screen
    static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Engine.Roots)
        {
            foreach (Text text in root.GetComponentsInChildren<Text>())
            {
                // Only enabled, active texts with some content are listed, one "path: text" line
                // each.
                if (text.enabled && text.gameObject.activeInHierarchy && text.text.Length > 0)
                {
                    sb.AppendLine(PathOf(text.transform) + ": " + text.text);
                }
            }
        }
        // TrimEnd drops the last line break, so an empty screen answers "" and nothing is printed.
        return sb.ToString().TrimEnd();
    }

    static string PathOf(Transform t)
    {
        // Walks up the parents recursively, giving "Canvas/Panel/Text" with the root's name first.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
    #endregion
}
