// Stand-in for the Unity engine: blank placeholder art and sound (Texture2D, Sprite, Material,
// AudioClip with a length), renderers, an AudioSource that "plays" for the clip's length and an
// Animator that remembers what it was told to play.
using System.Collections.Generic;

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
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetColor(string propertyName, Color c) { color = c; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteDrawMode drawMode { get; set; }
        public bool flipX { get; set; }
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
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (m_playStart < 0 || clip == null || !isActiveAndEnabled) return false;
                return loop || Time.time - m_playStart < clip.length;
            }
        }

        public float time { get { return isPlaying ? Time.time - m_playStart : 0f; } }

        public void Play() { if (isActiveAndEnabled) m_playStart = Time.time; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { m_playStart = -1f; }
        public void Pause() { m_playStart = -1f; }
        public void PlayOneShot(AudioClip c) { if (clip == null) clip = c; Play(); }
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_name;
        internal AnimatorStateInfo(string name, float normalizedTime) { m_name = name; this.normalizedTime = normalizedTime; }
        public float normalizedTime { get; private set; }
        public bool IsName(string name) { return m_name == name; }
    }

    /// <summary>no animation runs; the state it was told to play and its parameters are kept</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        private string m_state = "";
        private float m_stateStart;

        public float speed { get; set; } = 1f;

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_state = stateName;
            m_stateStart = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_state, Time.time - m_stateStart); }
        public void SetTrigger(string name) { m_params[name] = true; }
        public void ResetTrigger(string name) { m_params.Remove(name); }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public bool GetBool(string name) { return m_params.TryGetValue(name, out object v) && (bool)v; }
        public void SetInteger(string name, int value) { m_params[name] = value; }
        public int GetInteger(string name) { return m_params.TryGetValue(name, out object v) ? (int)v : 0; }
        public void SetFloat(string name, float value) { m_params[name] = value; }
        public float GetFloat(string name) { return m_params.TryGetValue(name, out object v) ? (float)v : 0f; }
    }
}
