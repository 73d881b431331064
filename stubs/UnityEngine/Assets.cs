// Stand-ins for Unity's assets and renderers: Sprite, AudioClip, TextAsset, AudioSource (keeps
// its state and plays nothing), ParticleSystem (plays nothing; its object goes after the time a
// builder gives, as an asset's stop action would), Renderer, SpriteRenderer, RuntimeAnimatorController.
namespace UnityEngine
{
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public class RuntimeAnimatorController : Object { public RuntimeAnimatorController(string name) { this.name = name; } }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool mute;
        float playing;
        bool woke;

        public bool isPlaying { get { return playing > 0; } }
        public void Play() { Engine.Log("[sound] " + (clip != null ? clip.name : name)); playing = loop ? float.MaxValue : (clip != null ? clip.length : 0.01f); }
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = 0; }
        internal override void ResetCopy() { woke = false; playing = 0; }
        internal override void EngineUpdate()
        {
            if (!woke) { woke = true; if (playOnAwake && playing <= 0) playing = loop ? float.MaxValue : 0.01f; }
            if (playing > 0 && !loop) playing -= Time.unscaledDeltaTime;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        Color start = Color.white;
        float played;
        // Set by a builder where the asset's stop action destroys the object: it goes after this long.
        public float destroyAfter;
        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get { return system.start; } set { system.start = value; } }
        }

        internal override void EngineUpdate()
        {
            if (destroyAfter > 0 && (played += Time.deltaTime) >= destroyAfter) Destroy(gameObject);
        }
    }
}

namespace UnityEngine.Audio
{
    // The game names this namespace (a `using`) and no type in it.
    public class AudioMixer : Object { }
}
