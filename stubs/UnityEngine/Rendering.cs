// Stand-in for Unity (part: rendering and media data - Camera, Light, RenderSettings, Material,
// Texture2D, Sprite, Mesh, MeshFilter, Renderer, Gradient, Animator, AudioSource, AudioClip).
// Not the real engine: nothing is drawn or heard; these only keep the state the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum LightType { Spot, Directional, Point, Area }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum GradientMode { Blend, Fixed }

    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.cameras)
                    if (!c._destroyed && c.enabled && c._go.IsLive && c._go.tag == "MainCamera") return c;
                return null;
            }
        }
        public static Camera[] allCameras
        {
            get
            {
                var l = new List<Camera>();
                foreach (var c in Engine.cameras) if (!c._destroyed && c.enabled && c._go.IsLive) l.Add(c);
                return l.ToArray();
            }
        }
        public static int allCamerasCount => allCameras.Length;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { _width = width; _height = height; }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
        public LightType type = LightType.Directional;
        public float range = 10f;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox { get; set; }
        internal static void Reset()
        {
            fog = false; fogColor = Color.gray; fogMode = FogMode.ExponentialSquared; fogDensity = 0.01f;
            fogStartDistance = 0; fogEndDistance = 300; ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); skybox = null;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => Animator.StringToHash(name);
    }

    public class Material : Object
    {
        Dictionary<string, object> _props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
        public Material(Material source)
        {
            shader = source.shader; renderQueue = source.renderQueue; name = source.name;
            _props = new Dictionary<string, object>(source._props);
        }
        internal override Object CloneAsset() => new Material(this);

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => Get("_MainTex_ST_o", Vector2.zero); set => _props["_MainTex_ST_o"] = value; }
        public Vector2 mainTextureScale { get => Get("_MainTex_ST_s", Vector2.one); set => _props["_MainTex_ST_s"] = value; }
        T Get<T>(string key, T def) => _props.TryGetValue(key, out var v) && v is T t ? t : def;
        public bool HasProperty(string name) => _props.ContainsKey(name);
        public void SetColor(string name, Color value) => _props[name] = value;
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetTexture(string name, Texture value) => _props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetFloat(string name, float value) => _props[name] = value;
        public float GetFloat(string name) => Get(name, 0f);
        public void SetInt(string name, int value) => _props[name] = (float)value;
        public int GetInt(string name) => (int)Get(name, 0f);
        public void SetVector(string name, Vector4 value) => _props[name] = value;
        public Vector4 GetVector(string name) => Get(name, Vector4.zero);
        public void SetTextureOffset(string name, Vector2 v) => _props[name + "_ST_o"] = v;
        public Vector2 GetTextureOffset(string name) => Get(name + "_ST_o", Vector2.zero);
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }

    public class Texture : Object
    {
        internal int _width, _height;
        public int width => _width;
        public int height => _height;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    // A blank texture reads as opaque white until pixels are set; pixels are stored lazily.
    public class Texture2D : Texture
    {
        Dictionary<int, Color> _pixels = new Dictionary<int, Color>();
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { _width = width; _height = height; format = textureFormat; }
        internal override Object CloneAsset()
        {
            var t = (Texture2D)base.CloneAsset();
            t._pixels = new Dictionary<int, Color>(_pixels);
            return t;
        }
        int Index(int x, int y)
        {
            if (_width <= 0 || _height <= 0) return 0;
            if (wrapMode == TextureWrapMode.Repeat) { x = ((x % _width) + _width) % _width; y = ((y % _height) + _height) % _height; }
            else { x = Mathf.Clamp(x, 0, _width - 1); y = Mathf.Clamp(y, 0, _height - 1); }
            return y * _width + x;
        }
        public Color GetPixel(int x, int y) => _pixels.TryGetValue(Index(x, y), out var c) ? c : Color.white;
        public void SetPixel(int x, int y, Color color) => _pixels[Index(x, y)] = color;
        public Color[] GetPixels()
        {
            var a = new Color[_width * _height];
            for (int i = 0; i < a.Length; i++) a[i] = _pixels.TryGetValue(i, out var c) ? c : Color.white;
            return a;
        }
        public void SetPixels(Color[] colors) { for (int i = 0; i < colors.Length && i < _width * _height; i++) _pixels[i] = colors[i]; }
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * _width), (int)(v * _height));
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        // Public here (not in Unity) so a host can make blank sprites directly.
        public Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "Sprite" };
    }

    public class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
        Vector2[] _uv = new Vector2[0], _uv2 = new Vector2[0];
        Color[] _colors = new Color[0];
        int[] _triangles = new int[0];
        Bounds _bounds;
        public Mesh() { name = ""; }
        internal override Object CloneAsset()
        {
            var m = new Mesh();
            m.CopyFrom(this);
            return m;
        }
        internal void CopyFrom(Mesh s)
        {
            name = s.name; _vertices = (Vector3[])s._vertices.Clone(); _normals = (Vector3[])s._normals.Clone();
            _uv = (Vector2[])s._uv.Clone(); _uv2 = (Vector2[])s._uv2.Clone(); _colors = (Color[])s._colors.Clone();
            _triangles = (int[])s._triangles.Clone(); _bounds = s._bounds;
        }
        public Vector3[] vertices { get => (Vector3[])_vertices.Clone(); set { _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); } }
        public Vector3[] normals { get => (Vector3[])_normals.Clone(); set => _normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        public Vector2[] uv { get => (Vector2[])_uv.Clone(); set => _uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        public Vector2[] uv2 { get => (Vector2[])_uv2.Clone(); set => _uv2 = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        public Color[] colors { get => (Color[])_colors.Clone(); set => _colors = value == null ? new Color[0] : (Color[])value.Clone(); }
        public Color32[] colors32
        {
            get { var a = new Color32[_colors.Length]; for (int i = 0; i < a.Length; i++) a[i] = _colors[i]; return a; }
            set { _colors = new Color[value?.Length ?? 0]; for (int i = 0; i < _colors.Length; i++) _colors[i] = value[i]; }
        }
        public int[] triangles { get => (int[])_triangles.Clone(); set => _triangles = value == null ? new int[0] : (int[])value.Clone(); }
        public int vertexCount => _vertices.Length;
        public Bounds bounds { get => _bounds; set => _bounds = value; }
        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { _bounds = new Bounds(); return; }
            Vector3 mn = _vertices[0], mx = _vertices[0];
            foreach (var v in _vertices) { mn = Vector3.Min(mn, v); mx = Vector3.Max(mx, v); }
            _bounds = new Bounds((mn + mx) * 0.5f, mx - mn);
        }
        public void RecalculateNormals() { }
        public void Clear() { _vertices = new Vector3[0]; _uv = new Vector2[0]; _uv2 = new Vector2[0]; _colors = new Color[0]; _triangles = new int[0]; _normals = new Vector3[0]; _bounds = new Bounds(); }
    }

    public class MeshFilter : Component
    {
        Mesh _mesh;
        [NonSerialized] bool _instanced;
        public Mesh sharedMesh { get => _mesh; set { _mesh = value; _instanced = false; } }
        // Like Unity: the first read gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!_instanced)
                {
                    var m = new Mesh();
                    if (_mesh != null) { m.CopyFrom(_mesh); m.name = _mesh.name + " Instance"; }
                    _mesh = m; _instanced = true;
                }
                return _mesh;
            }
            set { _mesh = value; _instanced = true; }
        }
    }

    public class Renderer : Component
    {
        Material[] _materials = new Material[1];
        [NonSerialized] bool _instanced;
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isVisible => _enabled && _go.IsLive;
        public int sortingOrder { get; set; }
        public bool receiveShadows { get; set; } = true;
        public Material sharedMaterial { get => _materials.Length > 0 ? _materials[0] : null; set { if (_materials.Length == 0) _materials = new Material[1]; _materials[0] = value; } }
        public Material[] sharedMaterials { get => (Material[])_materials.Clone(); set => _materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        // Like Unity: the first read gives this renderer its own copies of the shared materials.
        public Material material
        {
            get { Instance(); return _materials.Length > 0 ? _materials[0] : null; }
            set { sharedMaterial = value; _instanced = true; }
        }
        public Material[] materials
        {
            get { Instance(); return (Material[])_materials.Clone(); }
            set { sharedMaterials = value; _instanced = true; }
        }
        void Instance()
        {
            if (_instanced) return;
            _instanced = true;
            for (int i = 0; i < _materials.Length; i++)
                if (_materials[i] != null) { var n = new Material(_materials[i]); n.name = _materials[i].name + " (Instance)"; _materials[i] = n; }
        }
        public virtual Bounds bounds
        {
            get
            {
                var mf = GetComponent<MeshFilter>();
                Mesh m = mf != null ? mf.sharedMesh : (this as SkinnedMeshRenderer)?.sharedMesh;
                Vector3 s = transform.lossyScale;
                Bounds b = m != null && m.vertexCount > 0 ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
                Vector3 size = Vector3.Scale(b.size, s);
                return new Bounds(transform.position + Vector3.Scale(b.center, s), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color; public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha; public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
        public GradientMode mode = GradientMode.Blend;
        public GradientColorKey[] colorKeys { get => (GradientColorKey[])_colorKeys.Clone(); set => _colorKeys = Sorted(value, k => k.time); }
        public GradientAlphaKey[] alphaKeys { get => (GradientAlphaKey[])_alphaKeys.Clone(); set => _alphaKeys = Sorted(value, k => k.time); }
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }
        static T[] Sorted<T>(T[] a, Func<T, float> time)
        {
            var c = a == null ? new T[0] : (T[])a.Clone();
            Array.Sort(c, (p, q) => time(p).CompareTo(time(q)));
            return c;
        }
        public Color Evaluate(float time)
        {
            time = Mathf.Clamp01(time);
            Color c = Color.white; float alpha = 1f;
            int n = _colorKeys.Length;
            if (n > 0)
            {
                if (time <= _colorKeys[0].time) c = _colorKeys[0].color;
                else if (time >= _colorKeys[n - 1].time) c = _colorKeys[n - 1].color;
                else
                    for (int i = 1; i < n; i++)
                        if (time <= _colorKeys[i].time)
                        {
                            var a = _colorKeys[i - 1]; var b = _colorKeys[i];
                            if (mode == GradientMode.Fixed) c = b.color;
                            else c = Color.Lerp(a.color, b.color, b.time > a.time ? (time - a.time) / (b.time - a.time) : 1f);
                            break;
                        }
            }
            int m = _alphaKeys.Length;
            if (m > 0)
            {
                if (time <= _alphaKeys[0].time) alpha = _alphaKeys[0].alpha;
                else if (time >= _alphaKeys[m - 1].time) alpha = _alphaKeys[m - 1].alpha;
                else
                    for (int i = 1; i < m; i++)
                        if (time <= _alphaKeys[i].time)
                        {
                            var a = _alphaKeys[i - 1]; var b = _alphaKeys[i];
                            alpha = mode == GradientMode.Fixed ? b.alpha : Mathf.Lerp(a.alpha, b.alpha, b.time > a.time ? (time - a.time) / (b.time - a.time) : 1f);
                            break;
                        }
            }
            c.a = alpha;
            return c;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int _short, _full; internal float _normalizedTime, _length;
        public int shortNameHash => _short;
        public int fullPathHash => _full;
        public int nameHash => _full;
        public float normalizedTime => _normalizedTime;
        public float length => _length;
        public float speed => 1f;
        public bool loop => false;
        public bool IsName(string name) => Animator.StringToHash(name) == _short || Animator.StringToHash(name) == _full;
    }

    public class RuntimeAnimatorController : Object { }

    // The current state is kept by name (default layer "Base Layer"); every state lasts 1 second of game time.
    public class Animator : Behaviour
    {
        string _state = "";
        double _stateStart;
        Dictionary<int, object> _params = new Dictionary<int, object>();
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { _state = stateName ?? ""; _stateStart = Time.s_time - normalizedTime; _hashState = 0; }
        int _hashState;
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { _state = null; _hashState = stateNameHash; _stateStart = Time.s_time - normalizedTime; }
        public void CrossFade(string stateName, float t) => Play(stateName);
        public void Rebind() { }
        public void Update(float deltaTime) { }
        public string CurrentStateName => _state;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var info = new AnimatorStateInfo { _normalizedTime = (float)(Time.s_time - _stateStart) * speed, _length = 1f };
            if (_state == null) { info._short = info._full = _hashState; return info; }
            if (_state.Length == 0) return info;
            int dot = _state.LastIndexOf('.');
            string shortName = dot >= 0 ? _state.Substring(dot + 1) : _state;
            info._short = StringToHash(shortName);
            info._full = StringToHash(dot >= 0 ? _state : "Base Layer." + _state);
            return info;
        }
        public bool IsInTransition(int layerIndex) => false;
        public void SetBool(string name, bool value) => _params[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => _params[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _params.TryGetValue(id, out var v) && v is bool b && b;
        public void SetTrigger(string name) => _params[StringToHash(name)] = true;
        public void SetTrigger(int id) => _params[id] = true;
        public void ResetTrigger(string name) => _params[StringToHash(name)] = false;
        public void ResetTrigger(int id) => _params[id] = false;
        public void SetInteger(string name, int value) => _params[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => _params[id] = value;
        public int GetInteger(string name) => _params.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => _params[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => _params[id] = value;
        public float GetFloat(string name) => _params.TryGetValue(StringToHash(name), out var v) && v is float f ? f : 0f;
    }

    // AudioClip.Create(name, lengthSamples, channels, frequency, stream) as in Unity: length = samples / frequency.
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    // A played clip counts as playing for clip.length seconds of game time (forever when looping).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        [NonSerialized] double _until = double.NegativeInfinity;
        [NonSerialized] double _startedAt;
        [NonSerialized] public AudioClip lastPlayedClip; // host-side: what was played last
        public bool isPlaying => Time.s_time < _until;
        public float time { get => isPlaying ? (float)(Time.s_time - _startedAt) : 0f; set { } }
        public void Play()
        {
            if (clip == null) return;
            _startedAt = Time.s_time; lastPlayedClip = clip;
            _until = loop ? double.PositiveInfinity : Time.s_time + clip.length;
        }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            lastPlayedClip = c;
            _until = Math.Max(_until, Time.s_time + c.length);
        }
        public void Stop() => _until = double.NegativeInfinity;
        public void Pause() => _until = double.NegativeInfinity;
        public void UnPause() { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
