// Stand-in for the Unity engine's services (namespace UnityEngine), not the engine: Time, Screen,
// Input (with setters for the host), Camera, Application, PlayerPrefs (in memory), GUI, Debug,
// meshes, renderers, textures with real pixels, Animation and AudioSource (which record what they
// play) and the attributes the scripts carry. Nothing is drawn and no sound is heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum KeyCode
    {
        None,
        LeftAlt
    }

    /// <summary>The old input API; the host sets what is held with the Set methods between
    /// frames. A "Down" is true only in the frame after it was pressed.</summary>
    public static class Input
    {
        static readonly Dictionary<string, int> held = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return GetButton("mouse" + button); }
        public static bool GetMouseButtonDown(int button) { return GetButtonDown("mouse" + button); }
        public static bool GetKey(KeyCode key) { return GetButton(key.ToString()); }
        public static bool GetButton(string name) { return held.ContainsKey(name); }
        public static bool GetButtonDown(string name) { return held.ContainsKey(name) && held[name] == Time.frameCount; }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0;
        }

        public static void SetMouse(bool down, Vector3 position)
        {
            mousePosition = position;
            SetButton("mouse0", down);
        }

        public static void SetTouches(params Vector2[] positions) { touches = positions.Select(p => new Touch { position = p }).ToArray(); }
        public static void SetKey(KeyCode key, bool down) { SetButton(key.ToString(), down); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static void SetButton(string name, bool down)
        {
            if (!down) held.Remove(name);
            else if (!held.ContainsKey(name)) held[name] = Time.frameCount + 1;
        }

        internal static void Reset()
        {
            held.Clear();
            axes.Clear();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        /// <summary>The first camera of an active object tagged "MainCamera".</summary>
        public static Camera main { get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
        public static Camera mainCamera { get { return main; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 onPlane = ScreenToWorldPoint(new Vector3(position.x, position.y, 1));
            return orthographic ? new Ray(onPlane - transform.forward, transform.forward) : new Ray(transform.position, onPlane - transform.position);
        }

        /// <summary>The point at position.z in front of the camera under the screen point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float half = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float nx = position.x / Screen.width * 2 - 1;
            float ny = position.y / Screen.height * 2 - 1;
            return transform.position + transform.right * (nx * half * aspect) + transform.up * (ny * half) + transform.forward * position.z;
        }
    }

    public static class Application
    {
        /// <summary>The build's scene names by index (the host's build settings).</summary>
        public static List<string> levels = new List<string>();
        public static string loadedLevelName = "";
        public static int loadedLevel;

        public static void LoadLevel(string name)
        {
            loadedLevel = levels.IndexOf(name);
            loadedLevelName = name;
            Host.Unload();
        }

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            loadedLevelName = index < levels.Count ? levels[index] : "";
            Host.Unload();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { prefs[key] = value; }
    }

    /// <summary>A button is pressed when the mouse goes down inside its rect (GUI y counts from the
    /// top of the screen).</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }
    }

    /// <summary>Buttons are laid out 100 x 20 down the top-left corner, anew in each OnGUI.</summary>
    public static class GUILayout
    {
        internal static float top;

        public static bool Button(string text)
        {
            top += 20;
            return GUI.Button(new Rect(0, top - 20, 100, 20), text);
        }
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            return Enumerable.Range(0, blockWidth * blockHeight).Select(i => GetPixel(x + i % blockWidth, y + i / blockWidth)).ToArray();
        }

        /// <summary>A pixel outside the texture is left alone.</summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        /// <summary>Would upload the pixels to the graphics card; there is none.</summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AnimationState
    {
        public float normalizedTime;
        public float speed = 1;
    }

    /// <summary>Records what plays: the last clip cross-faded to plays until another one is.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] public List<string> played = new List<string>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        public void CrossFade(string animation, float fadeLength = 0.3f) { played.Add(animation); }
        public bool IsPlaying(string name) { return played.Count > 0 && played[played.Count - 1] == name; }
        public void Rewind(string name) { this[name].normalizedTime = 0; }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    /// <summary>Records what it played; it is playing while a sound is within its clip's length of
    /// game time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();
        [NonSerialized] public float lastVolume;
        double until;

        public bool isPlaying { get { return Time.now < until; } }

        public void Play()
        {
            played.Add(clip);
            until = Time.now + clip.length;
        }

        public void Stop() { until = 0; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            played.Add(clip);
            lastVolume = volumeScale;
            until = Math.Max(until, Time.now + clip.length);
        }
    }
}
