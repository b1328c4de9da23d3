/*
 * Stand-in for Unity's player loop and its static services (Time, Application, Input, Screen,
 * Camera, PlayerPrefs, LayerMask, Cursor). Engine is this stand-in's own API for the host:
 * it runs frames of 1/60 s, sends OnApplicationFocus and clears the scene. Nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static double fixedTime;

        public const float FrameTime = 1f / 60f;

        // Awake and Start once each, then FixedUpdate and a physics step for each fixed step the
        // frame's scaled time holds, then Update. In edit mode only [ExecuteInEditMode] updates.
        public static void Frame()
        {
            // In edit mode this stub sends Update to every [ExecuteInEditMode] component each
            // frame, unstarted ones included, and never Awake or Start. Unity also calls Awake and
            // Start there, and runs Update only when something in the scene changes.
            if (!Application.isPlaying)
            {
                Send("Update", null, true);
                Input.EndFrame();
                return;
            }
            for (int i = 0; i < components.Count; i++)
            {
                MonoBehaviour b = components[i] as MonoBehaviour;
                // This stub delays Awake until the next Frame, while Unity calls it as soon as the
                // object is created or first made active.
                if (b != null && !b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
            }
            for (int i = 0; i < components.Count; i++)
            {
                MonoBehaviour b = components[i] as MonoBehaviour;
                if (b != null && b.awoken && !b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Send("FixedUpdate", null, false);
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Send("Update", null, false);
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                Frame();
            }
        }

        public static void SendFocus(bool focus)
        {
            Send("OnApplicationFocus", focus, false);
        }

        // Empties the scene and puts every service back as it is when the player starts.
        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            fixedTime = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.timeSinceLevelLoad = 0f;
            Application.isEditor = false;
            Application.isPlaying = true;
            Screen.width = 1080;
            Screen.height = 1920;
            Input.Release();
            PlayerPrefs.Reload();
            LayerMask.Reset();
            Physics2D.touching.Clear();
            Social.Reset();
        }

        static void Send(string message, object arg, bool editOnly)
        {
            for (int i = 0; i < components.Count; i++)
            {
                MonoBehaviour b = components[i] as MonoBehaviour;
                if (b != null && b.gameObject.activeInHierarchy && (b.started || editOnly) && (!editOnly || b.GetType().IsDefined(typeof(ExecuteInEditMode), false)))
                {
                    Call(b, message, arg);
                }
            }
        }

        // Finds a message by name, whatever its visibility, as Unity does.
        internal static void Call(MonoBehaviour b, string message, object arg)
        {
            (Type, string) key = (b.GetType(), message);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            if (method != null)
            {
                object[] args = method.GetParameters().Length == 0 ? null : new object[] { arg };
                method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float timeSinceLevelLoad;
    }

    public static class Application
    {
        public static bool isEditor;
        public static bool isPlaying = true;
        public static int targetFrameRate;

        // No browser runs here, so the URL is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("[URL opened] " + url);
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32
    }

    // The host holds or releases the pointer and presses keys for one frame.
    public static class Input
    {
        static bool held;
        static Vector3 pointer;
        static List<KeyCode> pressed = new List<KeyCode>();

        public static Vector3 mousePosition { get { return pointer; } }
        public static int touchCount { get { return held ? 1 : 0; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static void Hold(float x, float y)
        {
            held = true;
            pointer = new Vector3(x, y, 0f);
        }

        public static void Release()
        {
            held = false;
            pressed.Clear();
        }

        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                for (int i = 0; i < Engine.components.Count; i++)
                {
                    Camera c = Engine.components[i] as Camera;
                    // Returns the first active camera found. Unity instead returns the first
                    // enabled camera tagged MainCamera, so an untagged camera would give null
                    // there.
                    if (c != null && c.gameObject.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 p = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(p.x + (point.x / Screen.width * 2f - 1f) * orthographicSize * aspect, p.y + (point.y / Screen.height * 2f - 1f) * orthographicSize, p.z + point.z);
        }
    }

    // Kept in a small text file, one key=value a line, so that the next run reads them.
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int at = line.LastIndexOf('=');
                        if (at > 0)
                        {
                            values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                        }
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Every SetInt rewrites the whole file at once. Unity writes prefs only on
        /// PlayerPrefs.Save or on quitting.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }

        internal static void Reload()
        {
            values = null;
        }
    }

    // Unity's built-in layers; the host adds the project's own from index 8 on.
    public struct LayerMask
    {
        static List<string> names;

        static LayerMask()
        {
            Reset();
        }

        public static int NameToLayer(string layerName)
        {
            return names.IndexOf(layerName);
        }

        public static void AddLayer(string layerName)
        {
            names.Add(layerName);
        }

        internal static void Reset()
        {
            names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        }
    }
}
