// Stand-in for the Unity engine's frame loop and services: only the members that the scripts call,
// and the least that the host (example/) needs to build scenes, hand in input and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: the scene, its builders by level, and the frame.
    /// </summary>
    public static class Engine
    {
        public static Action[] levels = new Action[0];
        public static bool quit;
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(IEnumerator routine, float due, int frame)> coroutines = new List<(IEnumerator, float, int)>();
        internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static int levelToLoad = -1;
        internal static bool constructing;
        static int frameCount;

        public static void Reset()
        {
            scene.Clear();
            coroutines.Clear();
            destroys.Clear();
            PlayerPrefs.prefs.Clear();
            AudioListener.volume = 1;
            Time.time = 0;
            quit = false;
            levelToLoad = -1;
        }

        /// <summary>
        /// One frame over the behaviours of active objects: Awake and Start before the first Update,
        /// Update, due coroutines, OnGUI, due Destroys and level loads; then the input is cleared.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            frameCount++;
            foreach (var body in scene.Where(g => g.activeSelf && g.rigidbody).ToList())
            {
                body.transform.position = body.transform.position + body.rigidbody.velocity * dt;
            }
            var behaviours = scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Awake");
                Call(behaviour, "Start");
            }
            Run(behaviours, "Update");
            foreach (var due in coroutines.Where(c => c.frame < frameCount && c.due <= Time.time).ToList())
            {
                coroutines.Remove(due);
                Step(due.routine);
            }
            Run(behaviours, "OnGUI");
            foreach (var due in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(due);
                Kill(due.obj);
            }
            if (levelToLoad >= 0)
            {
                scene.ToList().ForEach(Kill);
                coroutines.Clear();
                Application.loadedLevel = levelToLoad;
                levelToLoad = -1;
                levels[Application.loadedLevel]();
            }
            Input.keys.Clear();
            Input.touches.Clear();
            GUI.click = null;
        }

        static void Run(List<MonoBehaviour> behaviours, string method)
        {
            foreach (var behaviour in behaviours.Where(b => b && b.gameObject.activeSelf))
            {
                Call(behaviour, method);
            }
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                scene.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frameCount));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Screen
    {
        static int w, h;

        public static int width
        {
            get { return Read(w); }
            set { w = value; }
        }

        public static int height
        {
            get { return Read(h); }
            set { h = value; }
        }

        /// <summary>
        /// As in the engine, the size may not be read in a behaviour's constructor.
        /// </summary>
        static int Read(int size)
        {
            return Engine.constructing ? throw new InvalidOperationException("Screen may not be read in a MonoBehaviour constructor") : size;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// The host sets a frame's keys and touches; the frame clears them.
    /// </summary>
    public static class Input
    {
        public static List<KeyCode> keys = new List<KeyCode>();
        public static List<Touch> touches = new List<Touch>();

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    /// <summary>
    /// Draws nothing. A button is pressed when the frame's click, in GUI space (origin top left),
    /// lies in its rect.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin;
        public static Vector2? click;

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return click.HasValue && position.Contains(click.Value);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
    }

    public class GUISkin : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// A Texture2D named path when Resources/path.png lies beside the program, else null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return prefs.GetValueOrDefault(key, "");
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void Save()
        {
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>
        /// The level loads at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Console.WriteLine("Application.LoadLevel " + index);
            Engine.levelToLoad = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        Large
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
            Console.WriteLine("Handheld.SetActivityIndicatorStyle " + style);
        }

        public static void StartActivityIndicator()
        {
            Console.WriteLine("Handheld.StartActivityIndicator");
        }
    }

    /// <summary>
    /// Empty: the scripts only hold these.
    /// </summary>
    public class AndroidJavaClass
    {
    }

    public class AndroidJavaObject
    {
    }
}
