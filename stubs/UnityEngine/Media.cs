// Stand-in for the Unity engine: blank placeholder art and sound (Texture2D, Sprite, Material,
// AudioClip with a length), renderers, an AudioSource that "plays" for the clip's length and an
// Animator that remembers what it was told to play.

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Shader shader { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    /// <summary>plays nothing aloud: it is playing from Play() until the clip's length has passed (or for ever, looped)</summary>
    public class AudioSource : Behaviour
    {
        private float m_playStart = -1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (m_playStart < 0 || clip == null || !isActiveAndEnabled) return false;
                return loop || Time.time - m_playStart < clip.length;
            }
        }

        public void Play() { if (isActiveAndEnabled) m_playStart = Time.time; }
        public void Stop() { m_playStart = -1f; }
    }

    /// <summary>no animation runs; the state it was told to play is kept</summary>
    public class Animator : Behaviour
    {
        public string att_state { get; private set; } = "";

        public void Play(string stateName, int layer, float normalizedTime) { att_state = stateName; }
    }
}
