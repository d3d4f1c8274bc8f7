// Stand-in for the rest of the UnityEngine surface the game calls: time, input, screen, logging,
// the application, PlayerPrefs (a plain key=value text file), Resources (files under
// Application.dataPath + "/Resources/"), assets, renderers, lights, cameras and the Animator.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts the same game time.
        /// </summary>
        public static float deltaTime
        {
            // Unlike Unity, where deltaTime is the measured length of the last frame, this is a
            // fixed 1/30, so 30 frames make exactly one second of game time.
            get { return 1f / 30f; }
        }
    }

    public enum KeyCode
    {
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Fed by the host before a frame; cleared after it.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Touch[] touches { get; set; } = new Touch[0];

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1080 by 1920 and writable here, while Unity's Screen.width and height
        /// are read-only and report the real window or display size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            // This writes only the type name and message to standard output, where Unity's
            // LogException logs the whole exception with its stack trace.
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Application
    {
        public static string dataPath = "src";
        public static int targetFrameRate;

        public static void Quit()
        {
            // This only raises the flag that ends the command loop and Wait, where Unity's Quit
            // closes a built player.
            Engine.QuitRequested = true;
        }
    }

    /// <summary>
    /// Kept in a text file of key=value lines, written on every change, so progress survives
    /// between runs as on a device.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, string> values;

        internal static void Reload()
        {
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0)
                                values[line.Substring(0, i)] = line.Substring(i + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string v) ? v : "";
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            if (Values.TryGetValue(key, out string old) && old == value)
                return;
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public override string ToString()
        {
            return text;
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A TextAsset is a .txt file, a Sprite an image file named after it, a sprite sheet a folder
    /// of them.
    /// </summary>
    public static class Resources
    {
        static string Root
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        static Object Asset(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (Path.GetExtension(file) == ".txt" && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (Path.GetExtension(file) == ".png" && type.IsAssignableFrom(typeof(Sprite)))
                return new Sprite(name);
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path);
            return new[] { ".txt", ".png" }.Where(e => File.Exists(file + e)).Select(e => Asset(file + e, typeof(T))).OfType<T>().FirstOrDefault();
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
                return new Object[0];
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Asset(f, type)).Where(a => !ReferenceEquals(a, null)).ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return LoadAll(path, typeof(T)).Cast<T>().ToArray();
        }
    }

    /// <summary>
    /// Each renderer has a material of its own.
    /// </summary>
    public class Material : ICloneable
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
        public float fieldOfView;

        public static Camera main
        {
            // This returns the first Camera found, where Unity's Camera.main returns the first
            // enabled camera tagged MainCamera.
            get { return FindObjectOfType<Camera>(); }
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// A clip as the host's scene data gives it: how long it plays and what its last frame does.
    /// </summary>
    public class AnimationClip
    {
        public float length;
        public Action<GameObject> end;
    }

    /// <summary>
    /// Records each trigger; a trigger with a clip plays it on game time.
    /// </summary>
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (clips.TryGetValue(name, out AnimationClip clip))
                Engine.StartCoroutine(this, Play(clip));
        }

        IEnumerator Play(AnimationClip clip)
        {
            yield return new WaitForSeconds(clip.length);
            clip.end(gameObject);
        }
    }
}
