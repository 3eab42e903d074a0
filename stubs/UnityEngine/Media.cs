// Stand-in for the Unity engine, not Unity's own code: animation, sound, camera and rendering
// hold their state and draw and play nothing; a texture holds its pixels.
using System.Collections.Generic;
using BigGustave;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        string state = "";

        public float speed { get; set; } = 1f;

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        /// <summary>
        /// The state takes effect at once here, and IsName matches only the exact name passed to
        /// Play; in Unity the state changes at the next update and IsName also takes the
        /// layer-qualified name.
        /// </summary>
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
        /// <summary>
        /// Stays true until Stop here; in Unity it turns false when a clip that does not loop ends.
        /// </summary>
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

    /// <summary>Holds its pixels, bottom row first as in Unity, and reads and writes PNG through BigGustave.</summary>
    public class Texture2D : Object
    {
        public int width, height;
        Color[] pixels;

        public Texture2D(int width, int height) => Reinitialize(width, height);

        void Reinitialize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => pixels[y * width + x];

        public byte[] EncodeToPNG()
        {
            PngBuilder png = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = GetPixel(x, y);
                    png.SetPixel(new Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, height - 1 - y);
                }
            return png.Save();
        }

        /// <summary>Takes the image's size and pixels, as Unity does.</summary>
        public bool LoadImage(byte[] data)
        {
            // Bad data throws from Png.Open here, whereas Unity's LoadImage returns false.
            Png png = Png.Open(data);
            Reinitialize(png.Width, png.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Pixel p = png.GetPixel(x, height - 1 - y);
                    SetPixel(x, y, new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f));
                }
            return true;
        }

        static byte ToByte(float value) => (byte)(Mathf.Clamp01(value) * 255 + 0.5f);
    }

    public class Sprite : Object { }
}
