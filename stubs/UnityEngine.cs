// Stand-in for the Unity engine's scripting API, which can't be had here: only the members that src/
// calls and the few that player/ needs to drive them. Nothing is rendered or played: what GUI draws on
// repaint is kept as text lines, and PlayClipAtPoint prints the clip's name.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // The components of type T on this object, in the order they were added.
        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
    }

    public enum TextAnchor { MiddleLeft, MiddleCenter }

    public enum FontStyle { Bold }

    public enum KeyCode { Escape }

    public class Texture
    {
        public string name = "";
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // No renderer is rebuilt here, so nothing is decoded: the texture keeps the size it was made with.
        public bool LoadImage(byte[] data)
        {
            return false;
        }
    }

    public class TextAsset
    {
        public byte[] bytes { get; } = new byte[0];
    }

    public class AudioClip
    {
        public string name = "";
    }

    public class AudioSource : Behaviour
    {
        public bool loop, mute;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            System.Console.WriteLine("sound " + clip.name);
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Camera
    {
        public static readonly Camera main = new Camera();
        public readonly Transform transform = new Transform();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public float fixedWidth, fixedHeight;
        public TextAnchor alignment;
        public FontStyle fontStyle;
    }

    public class GUISkin
    {
        private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        // One shared style for each name, as a skin holds it.
        public GUIStyle GetStyle(string name)
        {
            if (!styles.ContainsKey(name))
                styles[name] = new GUIStyle();
            return styles[name];
        }
    }

    public enum EventType { MouseUp, Repaint, Layout, Used }

    public class Event
    {
        // The event that the current OnGUI call handles, set by the player before each call.
        public static Event current { get; } = new Event();
        public EventType type { get; internal set; }
    }

    public static class GUI
    {
        public static readonly GUISkin skin = new GUISkin();

        // What the current frame's Repaint drew, a line each.
        internal static readonly List<string> drawn = new List<string>();

        public static bool Button(Rect position, string text)
        {
            return Press(position, "button \"" + text + "\"");
        }

        public static bool Button(Rect position, Texture image)
        {
            return Press(position, "button " + Name(image));
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("texture " + Name(image), position);
        }

        public static void Label(Rect position, string text)
        {
            Draw("label \"" + text + "\"", position);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Label(position, text);
        }

        private static bool Press(Rect r, string line)
        {
            Draw(line, r);
            // GUI coordinates have their origin at the top left; mousePosition has it at the bottom left.
            float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
            if (Event.current.type != EventType.MouseUp || x < r.x || x >= r.x + r.width || y < r.y || y >= r.y + r.height)
                return false;
            // The button uses the tap, so no later button in this call takes it too.
            Event.current.type = EventType.Used;
            return true;
        }

        private static string Name(Texture image)
        {
            return image.name != "" ? image.name : image.width + "x" + image.height;
        }

        private static void Draw(string what, Rect r)
        {
            if (Event.current.type == EventType.Repaint)
                drawn.Add(what + " " + string.Join(",", new[] { r.x, r.y, r.width, r.height }.Select(v => (int)System.Math.Round(v))));
        }
    }

    public static class Input
    {
        // Set by the player for one frame: the back key, or a tap at mousePosition.
        internal static bool back, tapped;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return back && key == KeyCode.Escape;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return tapped && buttonName == "Fire1";
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // max is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        // Requests that the player carries out at the end of the frame.
        internal static string levelToLoad;
        internal static bool quitting;

        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void Quit()
        {
            quitting = true;
        }
    }

    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.txt";
        private static Dictionary<string, int> values = new Dictionary<string, int>();

        // Reads what Save() last wrote, as the program does when it starts.
        internal static void Load()
        {
            values = new Dictionary<string, int>();
            if (File.Exists(FileName))
                foreach (string line in File.ReadAllLines(FileName))
                {
                    int split = line.LastIndexOf('=');
                    values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                }
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            values.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
