// Stand-in for the Unity engine's components that draw, sound, animate and collide: they keep
// their state so that the game's scripts and the host can read it; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>
    /// Records what it played; a clip plays for its length as frames pass.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public float time { get; private set; }

        public List<AudioClip> Played { get; } = new List<AudioClip>();

        public void Play()
        {
            Played.Add(clip);
            isPlaying = true;
            time = 0f;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Played.Add(oneShot);
        }

        private void Update()
        {
            if (isPlaying && !loop && (time += Time.deltaTime) >= (clip?.length ?? 0f))
            {
                Stop();
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> _integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => _integers[name] = value;

        public int GetInteger(string name) => _integers.TryGetValue(name, out var value) ? value : 0;
    }

    /// <summary>
    /// An orthographic camera: the screen's height spans twice orthographicSize in the world.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();

        public float orthographicSize { get; set; } = 5f;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unitsPerPixel = 2f * orthographicSize / Screen.height;
            var center = transform.position;
            return new Vector3(center.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                center.y + (position.y - Screen.height / 2f) * unitsPerPixel, center.z + position.z);
        }
    }
}
