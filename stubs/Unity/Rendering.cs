// Stand-in for the Unity engine (UnityEngine): camera, renderers, materials, textures, meshes,
// sound, particles and physics. Nothing is drawn, heard or simulated beyond what the scripts read
// back: these hold the state the scripts set. The camera's projection maths is real; particles
// are emitted and age on the engine clock; Raycast tests the sphere and capsule colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine._cameras)
                    if (!c._destroyed && c._enabled && c._go.activeInHierarchy && c._go.tag == "MainCamera") return c;
                return null;
            }
        }
        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        Vector2 HalfSize(float z)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(h * aspect, h);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Transform t = transform;
            Vector3 l = Quaternion.Inverse(t.rotation) * (p - t.position);
            Vector2 half = HalfSize(l.z);
            if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(0.5f + l.x / (2f * half.x), 0.5f + l.y / (2f * half.y), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 half = HalfSize(v.z);
            Vector3 l = new Vector3((v.x - 0.5f) * 2f * half.x, (v.y - 0.5f) * 2f * half.y, v.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            if (orthographic) return new Ray(o, transform.forward);
            return new Ray(o, ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1f)) - o);
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() { }
    }

    public class Material : Object
    {
        Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        Dictionary<string, float> _floats = new Dictionary<string, float>();
        Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        internal Material() { }
        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
            _textures = new Dictionary<string, Texture>(source._textures);
        }
        public void SetColor(string property, Color value) => _colors[property] = value;
        public Color GetColor(string property) => _colors.TryGetValue(property, out Color c) ? c : Color.white;
        public void SetFloat(string property, float value) => _floats[property] = value;
        public float GetFloat(string property) => _floats.TryGetValue(property, out float f) ? f : 0f;
        public void SetTexture(string property, Texture value) => _textures[property] = value;
        public Texture GetTexture(string property) => _textures.TryGetValue(property, out Texture t) ? t : null;
    }

    // Reading material/materials gives the renderer its own copies of the shared ones, as Unity does.
    public class Renderer : Component
    {
        Material[] _shared = new Material[0];
        bool[] _own = new bool[0];
        public bool enabled = true;

        public Material sharedMaterial
        {
            get => _shared.Length > 0 ? _shared[0] : null;
            set => sharedMaterials = new[] { value };
        }
        public Material[] sharedMaterials
        {
            get => (Material[])_shared.Clone();
            set { _shared = (Material[])value.Clone(); _own = new bool[_shared.Length]; }
        }
        public Material material
        {
            get { if (_shared.Length == 0) return null; Own(0); return _shared[0]; }
            set => sharedMaterial = value;
        }
        public Material[] materials
        {
            get { for (int i = 0; i < _shared.Length; i++) Own(i); return (Material[])_shared.Clone(); }
            set => sharedMaterials = value;
        }
        void Own(int i)
        {
            if (_own[i] || _shared[i] == null) return;
            _shared[i] = new Material(_shared[i]) { name = _shared[i].name + " (Instance)" };
            _own[i] = true;
        }
    }
    public class MeshRenderer : Renderer { }

    [Serializable]
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }
    public class MeshFilter : Component
    {
        Mesh _mesh;
        bool _own;
        public Mesh sharedMesh { get => _mesh; set { _mesh = value; _own = false; } }
        public Mesh mesh
        {
            get
            {
                if (_mesh == null) { _mesh = new Mesh(); _own = true; }
                else if (!_own) { _mesh = Object.Instantiate(_mesh); _mesh.name = _mesh.name.Replace("(Clone)", " Instance"); _own = true; }
                return _mesh;
            }
            set => sharedMesh = value;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public enum AudioSourceCurveType { CustomRolloff, SpatialBlend, ReverbZoneMix, Spread }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = (Keyframe[])keys.Clone(); }
        public int length => keys.Length;
        // Cubic Hermite between keys, clamped outside them.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, t = dt > 0f ? (time - a.time) / dt : 1f;
                float t2 = t * t, t3 = t2 * t;
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                     + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    // Plays nothing: it keeps the clip, the settings and how long the sound would still be heard
    // (a clip's length on the unscaled clock). Played lists every clip started, for the host.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
        public bool loop, mute, playOnAwake = true;
        public int priority = 128;
        public readonly List<AudioClip> Played = new List<AudioClip>();
        Dictionary<AudioSourceCurveType, AnimationCurve> _curves = new Dictionary<AudioSourceCurveType, AnimationCurve>();
        [NonSerialized] bool _playing;
        [NonSerialized] double _end, _oneShotEnd;

        public bool isPlaying =>
            (_playing && (loop || Time._unscaled < _end)) || Time._unscaled < _oneShotEnd;
        public void Play()
        {
            if (clip == null) return;
            _playing = true;
            _end = Time._unscaled + clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
            Played.Add(clip);
        }
        public void Stop() { _playing = false; _oneShotEnd = 0; }
        public void Pause() { _playing = false; }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            _oneShotEnd = Math.Max(_oneShotEnd, Time._unscaled + c.length);
            Played.Add(c);
        }
        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) => _curves[type] = new AnimationCurve(curve.keys);
        public AnimationCurve GetCustomCurve(AudioSourceCurveType type) =>
            _curves.TryGetValue(type, out AnimationCurve c) ? new AnimationCurve(c.keys) : new AnimationCurve();
        internal override void OnActivated() { if (playOnAwake) Play(); }
        internal override void OnDeactivated() => Stop();
    }

    // Play emits burstCount particles (at most maxParticles) at the system's position, again every
    // duration while looping; each lives startLifetime seconds of the system's own clock, which
    // follows scaled time while playing and is moved by Simulate.
    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position, velocity;
            public float remainingLifetime, startLifetime, startSize;
        }

        /// <summary>
        /// These settings are plain fields on the component, where Unity keeps them in its modules
        /// (duration, loop and start values under ParticleSystem.main).
        /// </summary>
        public float duration = 5f;
        public bool loop = true, playOnAwake = true;
        public int maxParticles = 1000;
        public float startLifetime = 5f, startSize = 1f;
        public int burstCount = 10;
        [NonSerialized] List<Particle> _particles = new List<Particle>();
        [NonSerialized] bool _playing, _paused;
        [NonSerialized] double _clock, _synced, _cycleStart;

        public bool isPlaying { get { Sync(); return _playing && !_paused; } }
        public int particleCount { get { Sync(); return _particles.Count; } }
        public float time { get { Sync(); return (float)(_clock - _cycleStart); } }

        void Sync()
        {
            double now = Time._time, dt = now - _synced;
            _synced = now;
            if (!_paused && dt > 0) Advance(dt);
        }
        void Advance(double dt)
        {
            double end = _clock + dt;
            while (_playing && _cycleStart + duration <= end)
            {
                Age(_cycleStart + duration - _clock);
                _cycleStart += duration;
                if (loop && duration > 0f) Emit(burstCount); else _playing = false;
            }
            Age(end - _clock);
        }
        void Age(double dt)
        {
            _clock += dt;
            for (int i = _particles.Count - 1; i >= 0; i--)
            {
                Particle p = _particles[i];
                p.remainingLifetime -= (float)dt;
                p.position += p.velocity * (float)dt;
                if (p.remainingLifetime <= 0f) _particles.RemoveAt(i); else _particles[i] = p;
            }
        }
        void Emit(int count)
        {
            Vector3 at = _go != null ? transform.position : Vector3.zero;
            for (int i = 0; i < count && _particles.Count < maxParticles; i++)
                _particles.Add(new Particle { position = at, remainingLifetime = startLifetime, startLifetime = startLifetime, startSize = startSize });
        }

        List<ParticleSystem> Systems(bool withChildren) =>
            withChildren ? new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>(true)) : new List<ParticleSystem> { this };

        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (ParticleSystem s in Systems(withChildren)) s.PlayOne(); }
        void PlayOne()
        {
            Sync();
            if (_paused) { _paused = false; return; }
            if (_playing) return;
            _playing = true;
            _cycleStart = _clock;
            Emit(burstCount);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (ParticleSystem s in Systems(withChildren)) { s.Sync(); s._playing = s._paused = false; } }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { foreach (ParticleSystem s in Systems(withChildren)) s._particles.Clear(); }
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
        // Moves the system forward by t seconds, then leaves it paused.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem s in Systems(withChildren))
            {
                s.Sync();
                if (restart) { s._particles.Clear(); s._playing = false; s._paused = false; s.PlayOne(); }
                else if (!s._playing) { s._playing = true; s._cycleStart = s._clock; s.Emit(s.burstCount); }
                s.Advance(t);
                s._paused = s._playing;
            }
        }
        public int GetParticles(Particle[] particles)
        {
            Sync();
            int n = Math.Min(particles.Length, _particles.Count);
            for (int i = 0; i < n; i++) particles[i] = _particles[i];
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            Sync();
            _particles.Clear();
            for (int i = 0; i < size && i < particles.Length && i < maxParticles; i++)
                if (particles[i].remainingLifetime > 0f) _particles.Add(particles[i]);
        }
        internal override void OnActivated() { _synced = Time._time; if (playOnAwake) Play(false); }
        internal override void OnDeactivated() { _playing = _paused = false; _particles.Clear(); }
    }

    public struct Ray
    {
        Vector3 _direction;
        public Vector3 origin;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }
        public Vector3 direction { get => _direction; set => _direction = value.normalized; }
        public Vector3 GetPoint(float distance) => origin + _direction * distance;
        public override string ToString() => $"Origin: {origin}, Dir: {_direction}";
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        // Distance along the ray to this collider's surface, or -1 when missed.
        internal virtual float Hit(Ray ray, out Vector3 normal) { normal = Vector3.zero; return -1f; }

        internal static float HitSphere(Ray ray, Vector3 c, float r, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 m = ray.origin - c;
            float b = Vector3.Dot(m, ray.direction), q = Vector3.Dot(m, m) - r * r;
            if (q > 0f && b > 0f) return -1f;
            float disc = b * b - q;
            if (disc < 0f) return -1f;
            // A ray that starts inside the sphere (q ≤ 0) hits it at distance 0, unlike Unity,
            // where a raycast doesn't detect a collider that contains its origin.
            float t = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
            normal = (ray.GetPoint(t) - c).normalized;
            return t;
        }
        float MaxScale { get { Vector3 s = transform.lossyScale; return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
        internal float WorldRadius(float radius) => radius * MaxScale;
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override float Hit(Ray ray, out Vector3 normal) =>
            HitSphere(ray, transform.TransformPoint(center), WorldRadius(radius), out normal);
    }

    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        // Marches the closest point of the capsule's axis segment: spheres along it at radius steps.
        internal override float Hit(Ray ray, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            // Radius and height are both scaled by the largest of the three scale axes, while
            // Unity scales the radius by the larger of the two axes across the capsule and the
            // height by the axis along it.
            float r = WorldRadius(radius), half = Mathf.Max(0f, WorldRadius(height * 0.5f) - r);
            Vector3 c = transform.TransformPoint(center), d = transform.TransformDirection(axis);
            float best = -1f;
            int steps = Mathf.Max(1, Mathf.CeilToInt(2f * half / Mathf.Max(r * 0.25f, 1E-04f)));
            for (int i = 0; i <= steps; i++)
            {
                // The union of these spheres only approximates the capsule, so the reported
                // distance can land slightly past the true surface, where Unity tests the exact
                // shape.
                float t = HitSphere(ray, c + d * (-half + 2f * half * i / steps), r, out Vector3 n);
                if (t >= 0f && (best < 0f || t < best)) { best = t; normal = n; }
            }
            return best;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hit = default;
            float best = maxDistance;
            bool found = false;
            foreach (GameObject g in Engine._objects)
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (Component c in g._components)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    float t = col.Hit(ray, out Vector3 n);
                    if (t < 0f || t > best) continue;
                    best = t;
                    found = true;
                    hit = new RaycastHit { point = ray.GetPoint(t), normal = n, distance = t, collider = col };
                }
            }
            return found;
        }
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
    }
}
