// Stand-in for the Unity engine: physics bodies and colliders, animation, particles, audio,
// camera, sprites and textures.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual bool Overlaps(Collider other) => false;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.position + center, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), size.z * Mathf.Abs(s.z)));
        }

        internal override bool Overlaps(Collider other)
        {
            if (!(other is BoxCollider box)) return false;
            Bounds a = WorldBounds(), b = box.WorldBounds();
            Vector3 d = a.center - b.center, reach = a.extents + b.extents;
            return Mathf.Abs(d.x) < reach.x && Mathf.Abs(d.y) < reach.y && Mathf.Abs(d.z) < reach.z;
        }
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>
    /// Keeps integer parameters and the triggers set. A host may give a trigger the animation event
    /// its clip would send at the end (AddEvent).
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        public readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, (string message, float delay)> events = new Dictionary<string, (string, float)>();

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) => parameters.TryGetValue(name, out int v) ? v : 0;

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (events.TryGetValue(name, out var e)) Engine.After(e.delay, gameObject, e.message);
        }

        public void AddEvent(string trigger, string message, float delay) { events[trigger] = (message, delay); }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public Color startColor = Color.white;
        float playedAt = -1;

        public void Play() { playedAt = Time.time; }
        public bool isPlaying => playedAt >= 0 && Time.time - playedAt < duration;
        public bool isStopped => !isPlaying;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Silent while disabled or inactive; remembers what played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool isPlaying;
        public readonly List<string> played = new List<string>();

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            isPlaying = true;
            played.Add(clip?.name);
        }

        public void Pause() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (isActiveAndEnabled) played.Add(oneShot?.name);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        float? aspectSet;

        public float aspect { get => aspectSet ?? (float)Screen.width / Screen.height; set => aspectSet = value; }

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        /// <summary>World bounds: the sprite's size in units, scaled, around the position.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float w = sprite == null ? 0 : sprite.rect.width / sprite.pixelsPerUnit;
                float h = sprite == null ? 0 : sprite.rect.height / sprite.pixelsPerUnit;
                return new Bounds(transform.position, new Vector3(w * Mathf.Abs(s.x), h * Mathf.Abs(s.y), 0));
            }
        }
    }
}
