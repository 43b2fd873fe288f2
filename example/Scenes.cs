// The start: builds a scene the way Unity would load it. No scene file exists here, so each
// scene is made in code: the objects with their components, the serialized fields filled in
// before Awake (Unity fills them from the scene), blank objects and blank prefabs named after
// the fields nobody needs to see, and the game's data read from src/Assets/Resources.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    public static bool online;      // the menu's choice of an online game

    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    static readonly List<GameObject> roots = new List<GameObject>();

    // Builds the named scene, then wakes it up as Unity does after a load.
    public static void Build(string name)
    {
        sprites.Clear();
        roots.Clear();
        mapPoints = null;
        switch (name)
        {
            case "game": BuildGame(); break;
            case "splash": BuildSplash(); break;
            case "menu": BuildMenu(); break;
            default: throw new ArgumentException("unknown scene: " + name);
        }
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
    }

    // Loads a scene the way the game does (SceneManager.LoadScene asks for it).
    public static void Load(string name)
    {
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene(name);
    }

    #region Helpers
    // A root object, asleep until the whole scene is built.
    static GameObject Root(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        roots.Add(go);
        return go;
    }

    // A blank scene object: nothing in it matters but its name (and what code asks of it).
    public static GameObject Blank(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name) { isPlaceholder = true };
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    // A blank object at a path under a parent, made with its missing segments.
    public static GameObject Path(Transform parent, string path, bool active = true)
    {
        GameObject go = parent.FindChild(path).gameObject;
        go.SetActive(active);
        return go;
    }

    static Sprite SpriteNamed(string name)
    {
        if (!sprites.TryGetValue(name, out Sprite sprite))
        {
            sprite = new Sprite { name = name };
            sprites[name] = sprite;
        }
        return sprite;
    }

    static T Parse<T>(string value) where T : struct
    {
        return (T)Enum.Parse(typeof(T), value);
    }

    // Lines of a data file, without comments.
    static IEnumerable<string[]> Data(string path)
    {
        foreach (string line in Resources.Load<TextAsset>(path).text.Split('\n'))
        {
            string l = line.TrimEnd('\r');
            if (l.Length > 0 && !l.StartsWith("#"))
            {
                yield return l.Split('\t');
            }
        }
    }

    // Like the editor's defaults: every public field still empty gets a blank object, component,
    // sprite or prefab named after the field. Fields listed in "empty" stay null (filled at run time).
    static void Fill(Component component, bool inactive, params string[] empty)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (Array.IndexOf(empty, field.Name) >= 0 || field.DeclaringType.Assembly == typeof(Component).Assembly)
            {
                continue;
            }
            object value = field.GetValue(component);
            Type type = field.FieldType;
            if (type == typeof(GameObject) && (GameObject)value == null)
            {
                field.SetValue(component, IsPrefabName(field.Name) ? Engine.Prefab(field.Name) : Blank(field.Name, component.transform, !inactive));
            }
            else if (type == typeof(Transform) && (Transform)value == null)
            {
                field.SetValue(component, Blank(field.Name, component.transform).transform);
            }
            else if (type == typeof(Sprite) && (Sprite)value == null)
            {
                field.SetValue(component, SpriteNamed(field.Name));
            }
            else if (type == typeof(AudioClip) && (AudioClip)value == null)
            {
                field.SetValue(component, new AudioClip { name = field.Name });
            }
            else if (type == typeof(AudioClip[]) && ((AudioClip[])value).Length == 0)
            {
                field.SetValue(component, new AudioClip[] { new AudioClip { name = field.Name } });
            }
            else if (type == typeof(GameObject[]) && ((GameObject[])value).Length == 0)
            {
                field.SetValue(component, new GameObject[] { Blank(field.Name, component.transform) });
            }
            else if (typeof(Component).IsAssignableFrom(type) && (Component)value == null && type.Assembly == typeof(Component).Assembly)
            {
                field.SetValue(component, Blank(field.Name, component.transform).GetComponent(type));
            }
        }
    }

    static bool IsPrefabName(string name)
    {
        string n = name.ToLowerInvariant();
        return n.Contains("prefab") || n.Contains("effect") || n.StartsWith("feedback") || n.Contains("halo")
            || n == "puff" || n == "baluchon";
    }
    #endregion
}
