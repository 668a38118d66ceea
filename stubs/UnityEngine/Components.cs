// Plain stand-in for Unity's sound, rendering, camera, input and application parts
// (UnityEngine): no drawing, no sound; components hold state only. Not Unity itself.
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            isPlaying = true;
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class Light : Behaviour
    {
        public float range = 10;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live().OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public int pixelWidth => 1080;
        public int pixelHeight => 1920;
    }

    /// <summary>
    /// Stands in for a clip's animation event: length seconds after the object starts, the named
    /// method is called on its scripts.
    /// </summary>
    public class Animation : MonoBehaviour
    {
        public float length;
        public string eventFunction;

        void Start()
        {
            Invoke(nameof(End), length);
        }

        void End()
        {
            Engine.Send(gameObject, eventFunction);
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        /// <summary>True while the host holds the key.</summary>
        public static bool GetKey(KeyCode key) => Engine.heldKey == key;
    }

    public static class Application
    {
        /// <summary>Ends the host's loop.</summary>
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}
