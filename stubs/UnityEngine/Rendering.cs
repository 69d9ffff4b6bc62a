// Stand-in for Unity (part: rendering and media data - Camera, Light, RenderSettings, Material,
// Texture2D, Sprite, Mesh, MeshFilter, Renderer, Gradient, Animator, AudioSource, AudioClip).
// Not the real engine: nothing is drawn or heard; these only keep the state the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.cameras)
                    if (!c._destroyed && c.enabled && c._go.IsLive && c._go.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; } = 0.01f;
        internal static void Reset()
        {
            fog = false; fogColor = Color.gray; fogMode = FogMode.ExponentialSquared; fogDensity = 0.01f;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Returns a new shader named after any string, so it never gives null; Unity returns null
        /// when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Dictionary<string, object> _props = new Dictionary<string, object>();
        public Material(Shader shader) { name = shader != null ? shader.name : "Material"; }
        public Material(Material source)
        {
            name = source.name;
            _props = new Dictionary<string, object>(source._props);
        }
        internal override Object CloneAsset() => new Material(this);

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        T Get<T>(string key, T def) => _props.TryGetValue(key, out var v) && v is T t ? t : def;
        public void SetColor(string name, Color value) => _props[name] = value;
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetTexture(string name, Texture value) => _props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
    }

    public class Texture : Object
    {
        internal int _width, _height;
    }

    // A blank texture reads as opaque white until pixels are set; pixels are stored lazily.
    public class Texture2D : Texture
    {
        Dictionary<int, Color> _pixels = new Dictionary<int, Color>();
        public Texture2D(int width, int height) { _width = width; _height = height; }
        internal override Object CloneAsset()
        {
            var t = (Texture2D)base.CloneAsset();
            t._pixels = new Dictionary<int, Color>(_pixels);
            return t;
        }
        int Index(int x, int y)
        {
            if (_width <= 0 || _height <= 0) return 0;
            x = ((x % _width) + _width) % _width; y = ((y % _height) + _height) % _height;
            return y * _width + x;
        }
        public Color GetPixel(int x, int y) => _pixels.TryGetValue(Index(x, y), out var c) ? c : Color.white;
        public void SetPixel(int x, int y, Color color) => _pixels[Index(x, y)] = color;
    }

    public class Sprite : Object
    {
        // Public here (not in Unity) so a host can make blank sprites directly.
        public Sprite() { }
    }

    public class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0];
        Vector2[] _uv = new Vector2[0];
        Color[] _colors = new Color[0];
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
            name = s.name; _vertices = (Vector3[])s._vertices.Clone();
            _uv = (Vector2[])s._uv.Clone(); _colors = (Color[])s._colors.Clone();
            _bounds = s._bounds;
        }
        public Vector3[] vertices { get => (Vector3[])_vertices.Clone(); set { _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); } }
        public Vector2[] uv { get => (Vector2[])_uv.Clone(); set => _uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        public Color[] colors { get => (Color[])_colors.Clone(); set => _colors = value == null ? new Color[0] : (Color[])value.Clone(); }
        public int vertexCount => _vertices.Length;
        public Bounds bounds { get => _bounds; set => _bounds = value; }
        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { _bounds = new Bounds(); return; }
            Vector3 mn = _vertices[0], mx = _vertices[0];
            foreach (var v in _vertices) { mn = Vector3.Min(mn, v); mx = Vector3.Max(mx, v); }
            _bounds = new Bounds((mn + mx) * 0.5f, mx - mn);
        }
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
        public Material sharedMaterial { get => _materials.Length > 0 ? _materials[0] : null; set { if (_materials.Length == 0) _materials = new Material[1]; _materials[0] = value; } }
        // Like Unity: the first read gives this renderer its own copies of the shared materials.
        public Material material
        {
            get { Instance(); return _materials.Length > 0 ? _materials[0] : null; }
            set { sharedMaterial = value; _instanced = true; }
        }
        void Instance()
        {
            if (_instanced) return;
            _instanced = true;
            for (int i = 0; i < _materials.Length; i++)
                if (_materials[i] != null) { var n = new Material(_materials[i]); n.name = _materials[i].name + " (Instance)"; _materials[i] = n; }
        }
        /// <summary>
        /// The mesh's local box is scaled by lossyScale and moved to the position with rotation
        /// ignored, whereas Unity's renderer bounds are the world-space box around the rotated
        /// mesh.
        /// </summary>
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
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { _colorKeys = Sorted(colorKeys, k => k.time); _alphaKeys = Sorted(alphaKeys, k => k.time); }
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
                            c = Color.Lerp(a.color, b.color, b.time > a.time ? (time - a.time) / (b.time - a.time) : 1f);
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
                            alpha = Mathf.Lerp(a.alpha, b.alpha, b.time > a.time ? (time - a.time) / (b.time - a.time) : 1f);
                            break;
                        }
            }
            c.a = alpha;
            return c;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int _full;
        public int fullPathHash => _full;
    }

    // The current state is kept by name (default layer "Base Layer").
    public class Animator : Behaviour
    {
        string _state = "";
        Dictionary<int, object> _params = new Dictionary<int, object>();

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
        /// <summary>
        /// Only the name is kept, and the layer and normalizedTime arguments are ignored, while
        /// Unity applies them and switches state on its next update; GetCurrentAnimatorStateInfo
        /// here sees the new name at once and ignores layerIndex.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { _state = stateName ?? ""; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var info = new AnimatorStateInfo();
            if (_state.Length == 0) return info;
            int dot = _state.LastIndexOf('.');
            info._full = StringToHash(dot >= 0 ? _state : "Base Layer." + _state);
            return info;
        }
        public void SetBool(int id, bool value) => _params[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _params.TryGetValue(id, out var v) && v is bool b && b;
    }

    // AudioClip.Create(name, lengthSamples, channels, frequency, stream) as in Unity: length = samples / frequency.
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        /// <summary>
        /// The channels and stream arguments are dropped and the clip keeps only name, samples and
        /// frequency, unlike Unity, where the clip reports its channel count.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    // A played clip counts as playing for clip.length seconds of game time.
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool mute;
        public bool playOnAwake = true;
        [NonSerialized] double _until = double.NegativeInfinity;
        [NonSerialized] public AudioClip lastPlayedClip; // host-side: what was played last
        public bool isPlaying => Time.s_time < _until;
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        /// <summary>
        /// The volumeScale argument is ignored and nothing is heard; the call only records the clip
        /// and extends the time isPlaying stays true.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            lastPlayedClip = c;
            _until = Math.Max(_until, Time.s_time + c.length);
        }
    }
}
