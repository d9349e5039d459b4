// Stand-in for Unity: animator, sound, sprites, particles and the UI widgets, holding only their state
// (nothing is drawn or heard; an animation event is called by the host).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => values[name] = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => level;
            set => level = Mathf.Clamp(value, 0, 1);
        }

        /// <summary>
        /// Unlike Unity, isPlaying never turns false again here, even when a clip would end.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// An empty body: Unity's Simulate advances the particles by t seconds.
        /// </summary>
        public void Simulate(float t)
        {
        }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
