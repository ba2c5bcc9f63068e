// Stand-in for the Unity engine, not the engine: lights, particles, sound, animation and 2D physics
// components. Nothing is rendered or played; each keeps what it was given so it can be read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Component
    {
        public Color color;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public List<AudioClip> played { get; } = new List<AudioClip>();

        public void Play() => played.Add(clip);

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    /// <summary>
    /// No gravity or collision is simulated: the host moves the body and reports its contacts.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// One physics step of 0.02 s on a mass of 1.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }
}
