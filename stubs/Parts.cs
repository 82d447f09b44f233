// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine, UnityEngine.UI,
// UnityEngine.AI, UnityEngine.Events): called members only, own code. Input, Screen and the scene's
// objects are set by the host; the renderer, the device and the navmesh baker are not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Touch { public Vector2 position; }

    public enum KeyCode { E, Q, LeftShift, LeftControl }

    public enum WrapMode { Default, Once, PingPong }

    public enum TextureFormat { RGB24 }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount => touches.Length;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so every run draws the same numbers, unlike Unity, which picks a new seed
        /// at startup.
        /// </summary>
        static readonly System.Random rng = new System.Random(1);
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
    }

    // A device's vibrator: nothing to drive here.
    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public class Collider : Component { }

    public class Canvas : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never goes false again, unlike Unity, where a system that does not loop stops
        /// after its duration once its particles are gone.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true and loop is never read, unlike Unity, where a clip that does not
        /// loop stops at its end.
        /// </summary>
        public void Play() => isPlaying = clip != null;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        // Perspective projection: pixels from the bottom left, z the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
            return new Vector3(Screen.width * 0.5f + v.x * f / v.z, Screen.height * 0.5f + v.y * f / v.z, v.z);
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats;
        public Material(Material source) { floats = new Dictionary<string, float>(source?.floats ?? new Dictionary<string, float>()); }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool m_OwnMaterial;

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!m_OwnMaterial) sharedMaterial = new Material(sharedMaterial);
                m_OwnMaterial = true;
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    // No renderer here: a capture reads a blank screen.
    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipChain = false) { this.width = width; this.height = height; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>
        /// Gives width*height*3 zero bytes with no PNG header, unlike Unity, which returns an
        /// encoded PNG file.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[width * height * 3];
    }

    public class WWWForm
    {
        internal readonly List<(string field, byte[] data, string fileName)> files = new List<(string, byte[], string)>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => files.Add((fieldName, contents, fileName));
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
        public Sprite sprite;
    }
}

namespace UnityEngine.AI
{
    // Walks straight to its destination at its speed, facing where it goes.
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        public int avoidancePriority = 50;
        public bool pathPending => false;
        public Vector3 destination { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance { get; private set; }
        bool m_HasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            remainingDistance = Vector3.Distance(transform.position, target);
            m_HasPath = true;
            return true;
        }

        void Update()
        {
            if (!m_HasPath) return;
            Vector3 way = destination - transform.position;
            // stoppingDistance is never read, so the agent goes all the way to destination, unlike
            // Unity's agent, which stops within that distance.
            if (way.magnitude <= speed * Time.deltaTime)
            {
                transform.position = destination;
                velocity = Vector3.zero;
                m_HasPath = false;
            }
            else
            {
                velocity = way.normalized * speed;
                transform.position += velocity * Time.deltaTime;
                // Turns at once, not at angularSpeed degrees per second as Unity's agent does.
                transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0f, way.z));
            }
            remainingDistance = Vector3.Distance(transform.position, destination);
        }
    }

    public class NavMeshObstacle : Behaviour { }

    // The baked navmesh is not rebuilt here.
    public static class NavMesh
    {
        public static void RemoveAllNavMeshData() { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}
