// Stand-in for the Unity engine, not Unity's own code: animation, sound, camera and rendering
// hold their state and draw and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        string state = "";

        public float speed { get; set; } = 1f;

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        public void Play(string stateName) => state = stateName;

        public void Rebind()
        {
            integers.Clear();
            state = "";
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float _volume = 1f;

        public AudioClip clip { get; set; }
        // Unity keeps the volume within 0 and 1.
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public bool loop { get; set; }
        public bool isPlaying => playing && isActiveAndEnabled;

        public void Play() => playing = true;
        public void Stop() => playing = false;

        /// <summary>Plays on a new "One shot audio" object at that point, gone when the clip ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Object.Destroy(go, clip ? clip.length : 0f);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }
}
