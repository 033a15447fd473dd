// Stand-in for Unity's rendering, physics, animation and asset types (UnityEngine): they keep state and draw, hit and play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's rendering, physics, layer, animator, asset-bundle, caching and device-info
    /// types by mostly storing and returning what they are given. Camera maps screen and world
    /// points with a fixed orthographic formula built on Screen and the camera's transform
    /// position. Texture2D takes its size from a PNG header in the bytes it loads.
    /// </summary>
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public partial class Texture2D : Texture
    {
        byte[] data = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Always RGBA32, whatever format the constructor got; Unity reports the texture's actual
        /// format.
        /// </summary>
        public TextureFormat format => TextureFormat.RGBA32;
        /// <summary>
        /// Unity decodes the image; here the bytes are kept as they are and only a PNG header sets
        /// the size, so other formats keep the old size, and any non-empty input returns true.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes ?? new byte[0]; ReadSize(); return data.Length > 0; }
        public void LoadRawTextureData(byte[] bytes) { data = bytes ?? new byte[0]; }
        /// <summary>
        /// Returns the loaded bytes as they are; Unity encodes the pixels.
        /// </summary>
        public byte[] EncodeToPNG() => data;
        public byte[] EncodeToJPG() => data;
        public byte[] EncodeToJPG(int quality) => data;
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public Color GetPixel(int x, int y) => Color.white;
        public void SetPixel(int x, int y, Color c) { }
        public bool Resize(int w, int h) { width = w; height = h; return true; }

        void ReadSize()
        {
            // PNG keeps width and height big-endian at bytes 16..23.
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
        }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Vector2 pivot { get; set; }
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public partial class Shader : Object
    {
        /// <summary>
        /// Never null here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public partial class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; props = new Dictionary<string, object>(source.props); }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }
        public void SetTexture(string n, Texture t) => props[n] = t;
        public Texture GetTexture(string n) => props.TryGetValue(n, out object v) ? v as Texture : null;
        public void SetFloat(string n, float v) => props[n] = v;
        public float GetFloat(string n) => props.TryGetValue(n, out object v) && v is float f ? f : 0f;
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => props.TryGetValue(n, out object v) && v is Color c ? c : Color.white;
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public bool HasProperty(string n) => props.ContainsKey(n);
    }

    public partial class Mesh : Object
    {
        public Bounds bounds { get; set; }
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Color[] colors { get; set; } = new Color[0];
        /// <summary>
        /// Leaves colors as they are, whereas Unity's Clear also drops vertex colors.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
        public void RecalculateBounds() { }
    }

    public partial class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        public string text { get; internal set; } = "";
        public byte[] bytes { get; internal set; } = new byte[0];
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public partial class Camera : Behaviour
    {
        /// <summary>
        /// Any camera found, while Unity returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
        public static Camera current => main;
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>();
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = -10f;
        public float farClipPlane { get; set; } = 10f;
        public float depth { get; set; }
        public float aspect => (float)Screen.width / Screen.height;
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        // An orthographic view centred on the camera: the screen's height spans 2 * orthographicSize world units.
        float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        /// <summary>
        /// Always orthographic and blind to the camera's rotation and rect, whereas Unity uses the
        /// camera's real projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), transform.forward);
        public Ray ViewportPointToRay(Vector3 p) => new Ray(ViewportToWorldPoint(p), transform.forward);
        public void Render() { }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
    }

    public static partial class Physics
    {
        public const int DefaultRaycastLayers = -5;
        /// <summary>
        /// Every raycast misses here; Unity tests against the scene's colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray) => false;
        public static bool Raycast(Ray ray, float maxDistance) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value { get; set; }
        /// <summary>
        /// Unity returns -1 for a name with no layer; here an unknown name is added as a new layer,
        /// so GetMask also sets a bit for it.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            names.Add(layerName);
            return names.Count - 1;
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] : "";
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) m |= 1 << NameToLayer(n); return m; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }
    // Plays nothing; keeps the parameters it is given.
    public partial class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
    }

    // Asset bundles: none are ever downloaded in the stand-in, so a bundle holds only what is put in it.
    public partial class AssetBundle : Object
    {
        internal readonly List<Object> assets = new List<Object>();
        public Object mainAsset => assets.Count > 0 ? assets[0] : null;
        public Object[] LoadAllAssets() => assets.ToArray();
        public Object LoadAsset(string name) => assets.Find(a => a.name == name);
        public T LoadAsset<T>(string name) where T : Object => assets.Find(a => a.name == name && a is T) as T;
        public Object LoadAsset(string name, Type type) => assets.Find(a => a.name == name && type.IsInstanceOfType(a));
        public bool Contains(string name) => assets.Exists(a => a.name == name);
        public string[] GetAllAssetNames() => assets.ConvertAll(a => a.name).ToArray();
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static partial class Caching
    {
        public static bool ready => true;
        public static bool enabled { get; set; } = true;
        public static bool ClearCache() => true;
        public static bool CleanCache() => true;
        public static bool IsVersionCached(string url, int version) => false;
    }

    public partial class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static partial class SystemInfo
    {
        public static string deviceUniqueIdentifier => "standin-device-0001";
        public static string deviceModel => "StandIn Device";
        public static string deviceName => "standin";
        public static string operatingSystem => "Android OS 7.0 / API-24";
        public static int systemMemorySize => 2048;
        public static DeviceType deviceType => DeviceType.Handheld;
    }
}
