// Stands in for the Unity engine (not its code): its player loop, scene loading, time, input and
// immediate-mode GUI, as far as the scripts in src/ use them. Host is the engine's own part, which
// the example and the tests drive: the table of scenes, and one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Builds each scene by name, as the engine's scene loader would.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>The objects of the loaded scene, children included.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>The labels of the buttons drawn in the last frame.</summary>
        public static readonly List<string> Buttons = new List<string>();
        public static string Scene { get; private set; }
        /// <summary>Whether Application.Quit was called.</summary>
        public static bool Quit;
        /// <summary>The length of a frame in seconds, before Time.timeScale.</summary>
        public static float FrameTime = 0.02f;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static string click, next;
        internal static double now;
        internal static readonly List<(MonoBehaviour target, string method, double due, float rate)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>Takes the loaded scene's objects away and builds the named scene.</summary>
        public static void Load(string name)
        {
            if (!Scenes.TryGetValue(name, out var build))
            {
                Console.Error.WriteLine($"Scene '{name}' couldn't be loaded: it is not in the table of scenes.");
                return;
            }
            Objects.ForEach(o => o.destroyed = true);
            Objects.Clear();
            invokes.Clear();
            touching.Clear();
            Scene = name;
            Time.timeSinceLevelLoad = 0;
            build();
        }

        /// <summary>Runs one frame with these keys held and, where given, the button of that label clicked.</summary>
        public static void Frame(IEnumerable<KeyCode> keys, string clicked = null)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            click = clicked;
            Buttons.Clear();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            now += Time.deltaTime;
            var behaviours = Components<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            behaviours.ForEach(b => Call(b, "Update"));
            for (int i = 0; i < invokes.Count; i++)
            {
                var (target, method, due, rate) = invokes[i];
                if (due > now) continue;
                invokes[i] = (target, method, due + rate, rate);
                Call(target, method);
            }
            var boxes = Components<BoxCollider>();
            foreach (var a in boxes)
            {
                foreach (var b in boxes)
                {
                    if (a == b || !a.Overlaps(b.transform.position, b.Half)) touching.Remove((a, b));
                    else if (touching.Add((a, b))) Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                }
            }
            behaviours.ForEach(b => Call(b, "OnGUI"));
            if (next != null)
            {
                var name = next;
                next = null;
                Load(name);
            }
        }

        /// <summary>The components of that type in the loaded scene.</summary>
        internal static List<T> Components<T>() where T : Component => Objects.SelectMany(o => o.components).OfType<T>().ToList();

        /// <summary>Calls the message on each script of the object, as the engine does.</summary>
        internal static void Send(GameObject target, string method, object argument)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, method, argument);
        }

        static void Call(MonoBehaviour target, string method, params object[] arguments)
        {
            if (!target.Gone)
                target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, arguments);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, LeftControl, Space, Escape }

    public static class Input
    {
        public static bool anyKey => Host.held.Count > 0;
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Host.before.Contains(key);

        /// <summary>Raw: "Vertical" is W or up less S or down, "Horizontal" D or right less A or left.</summary>
        public static float GetAxis(string axisName) => axisName == "Vertical"
            ? Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow)
            : Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow);

        static float Held(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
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

    public static class GUI
    {
        /// <summary>Draws the button; true in the frame that clicks its label.</summary>
        public static bool Button(Rect position, string text)
        {
            Host.Buttons.Add(text);
            return Host.click == text;
        }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Application
    {
        public static void Quit() => Host.Quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.next = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
