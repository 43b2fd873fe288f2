// Stand-in for the Unity engine's rendering types, as plain data (nothing is drawn): Mesh,
// MeshFilter, renderers, Material, Sprite, textures, Camera, Canvas, Screen, ParticleSystem.
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] meshVertices = new Vector3[0];
        Color[] meshColors = new Color[0];
        internal MeshFilter owner;   // the filter whose own instance this is

        // Like Unity, reading or writing gives or takes a copy of the array.
        public Vector3[] vertices
        {
            get { return (Vector3[])meshVertices.Clone(); }
            set { meshVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Color[] colors
        {
            get { return (Color[])meshColors.Clone(); }
            set { meshColors = value == null ? new Color[0] : (Color[])value.Clone(); }
        }

        // The box around its vertices, in its own space (a unit box when it has none)
        internal Bounds LocalBounds()
        {
            if (meshVertices.Length == 0) return new Bounds(Vector3.zero, Vector3.one);
            Vector3 min = meshVertices[0], max = min;
            foreach (Vector3 p in meshVertices)
            {
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        // Like Unity: this filter's own mesh; a mesh it shares with others is copied on first use.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null)
                {
                    sharedMesh = new Mesh { name = name, owner = this };
                }
                else if (!ReferenceEquals(sharedMesh.owner, this))
                {
                    Mesh copy = (Mesh)Instantiate(sharedMesh);
                    copy.name = sharedMesh.name + " Instance";
                    copy.owner = this;
                    sharedMesh = copy;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                if (value != null) value.owner = this;
            }
        }
    }

    public class Material : Object
    {
        internal Renderer owner;   // the renderer whose own instance this is

        public Color color { get; set; } = Color.white;

        public Material() { }

        public Material(Material source)
        {
            color = source.color;
            name = source.name;
        }
    }

    public class Renderer : Component
    {
        Material[] list;

        public bool enabled { get; set; } = true;

        // Nothing is drawn here: seen when its bounds lie, even in part, within the view of an enabled camera.
        public bool isVisible
        {
            get { return enabled && gameObject.activeInHierarchy && Camera.OfThisFrame().Any(c => c.enabled && c.Sees(Bounds())); }
        }

        // The world box of its mesh, else a unit box at the object
        Bounds Bounds()
        {
            MeshFilter filter = gameObject.GetComponents<MeshFilter>().FirstOrDefault();
            Mesh mesh = filter == null ? null : filter.sharedMesh;
            return (mesh == null ? new Bounds(Vector3.zero, Vector3.one) : mesh.LocalBounds()).InWorld(transform);
        }

        // A renderer has one blank material until it is given others.
        Material[] Shared()
        {
            if (list == null) list = new[] { new Material { name = name, owner = this } };
            return list;
        }

        // Like Unity: this renderer's own materials; shared ones are copied on first use.
        public Material[] materials
        {
            get
            {
                Material[] m = Shared();
                for (int i = 0; i < m.Length; i++)
                    if (m[i] != null && !ReferenceEquals(m[i].owner, this))
                        m[i] = new Material(m[i]) { name = m[i].name + " (Instance)", owner = this };
                return m.ToArray();
            }
            set { list = value == null ? new Material[0] : value.ToArray(); }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set
            {
                if (Shared().Length == 0) list = new Material[1];
                list[0] = value;
                if (value != null) value.owner = this;
            }
        }

        public Material sharedMaterial
        {
            get { Material[] m = Shared(); return m.Length > 0 ? m[0] : null; }
            set
            {
                if (Shared().Length == 0) list = new Material[1];
                list[0] = value;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        // No screen to read from: the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera on an active object tagged "MainCamera", else on "Main Camera".
        public static Camera main
        {
            get
            {
                GameObject[] scene = Engine.SceneObjects();
                foreach (GameObject go in scene)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera cam = go.GetComponents<Camera>().FirstOrDefault(c => c.enabled);
                    if (cam != null) return cam;
                }
                foreach (GameObject go in scene)
                {
                    if (go.name != "Main Camera" || !go.activeInHierarchy) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // World units per screen pixel, on the plane facing the camera.
        float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

        Vector3 Offset(Vector3 screen)
        {
            float k = UnitsPerPixel;
            return transform.right * ((screen.x - Screen.width / 2f) * k) + transform.up * ((screen.y - Screen.height / 2f) * k);
        }

        // A ray along the camera's forward from a point offset from its position as the screen point is from the centre.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position + Offset(position), transform.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + Offset(position) + transform.forward * position.z;
        }

        static Camera[] cameras = new Camera[0];
        static int camerasFrame = -1;

        // The cameras of the scene, looked up once a frame
        internal static Camera[] OfThisFrame()
        {
            if (camerasFrame != Engine.frameCount || cameras.Any(c => c.destroyed))
            {
                cameras = FindObjectsOfType<Camera>();
                camerasFrame = Engine.frameCount;
            }
            return cameras;
        }

        // Whether a part of the box lies in front of the camera and within the screen
        internal bool Sees(Bounds box)
        {
            Vector3 min = WorldToScreenPoint(box.min), max = min;
            for (int i = 1; i < 8; i++)
            {
                Vector3 p = WorldToScreenPoint(new Vector3((i & 1) == 0 ? box.min.x : box.max.x, (i & 2) == 0 ? box.min.y : box.max.y, (i & 4) == 0 ? box.min.z : box.max.z));
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return max.z > 0 && max.x >= 0 && min.x <= Screen.width && max.y >= 0 && min.y <= Screen.height;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float k = UnitsPerPixel;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, transform.right) / k,
                               Screen.height / 2f + Vector3.Dot(d, transform.up) / k,
                               Vector3.Dot(d, transform.forward));
        }
    }

    public class Canvas : Behaviour { }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    // A burst of particles, played on its first frame (as Unity's play on awake), that dies away a second later.
    public class ParticleSystem : Component, IFrameUpdate
    {
        const int burst = 10;
        const float lifetime = 1f;
        bool awake;
        float diesAt = float.NegativeInfinity;

        public int particleCount { get { return Time.time < diesAt ? burst : 0; } }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            diesAt = Time.time + lifetime;
        }

        public void Stop() { isPlaying = false; }

        void IFrameUpdate.FrameUpdate()
        {
            if (!awake)
            {
                awake = true;
                Play();
            }
        }
    }
}
