// Stand-in for Unity: the engine's player loop (Awake, Start, Update, triggers), and Time,
// Application, Input, Debug and Gizmos. The host program (the example, the tests) drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's side of the loop: the objects of the scene, the input fed in by the host, and
    /// one call per frame.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> GameObjects = new();
        internal static readonly List<Component> Components = new();
        internal static readonly Dictionary<string, float> Axes = new();
        internal static readonly HashSet<string> ButtonsDown = new();

        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new();

        /// <summary>
        /// Set by Application.Quit; the host's loop reads it and ends.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Empties the scene and the input, for a new scene in the same process.
        /// </summary>
        public static void Reset()
        {
            GameObjects.Clear();
            Components.Clear();
            Axes.Clear();
            ButtonsDown.Clear();
            Physics2D.Overlaps.Clear();
            QuitRequested = false;
            Application.targetFrameRate = -1;
        }

        /// <summary>
        /// Holds an input axis at a value until it is set again.
        /// </summary>
        public static void SetAxis(string name, float value)
        {
            Axes[name] = value;
        }

        /// <summary>
        /// The button is down during the next frame only.
        /// </summary>
        public static void PressButton(string name)
        {
            ButtonsDown.Add(name);
        }

        /// <summary>
        /// Awake, then Start, for the scripts that have not had them, then Update, then the
        /// trigger check, each in creation order.
        /// </summary>
        public static void RunFrame()
        {
            var scripts = Components.OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => s.gameObject.activeSelf && !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }

            foreach (var script in scripts.Where(s => s.gameObject.activeSelf && s.enabled && !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }

            foreach (var script in scripts.Where(s => s.gameObject.activeSelf && s.enabled))
            {
                Send(script, "Update");
            }

            Physics2D.CheckTriggers();
            ButtonsDown.Clear();
        }

        /// <summary>
        /// Calls the script's method of that name, public or private, if it has one. An exception
        /// is written to standard error and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (var type = script.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                _messages[key] = method;
            }

            try
            {
                method?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// One frame at the target rate; no time passes while no rate is set.
        /// </summary>
        public static float deltaTime => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 0f;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }

    public static class Input
    {
        public static float GetAxis(string axisName)
        {
            return Host.Axes.TryGetValue(axisName, out var value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Host.ButtonsDown.Contains(buttonName);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.Error.WriteLine(format, args);
        }
    }

    /// <summary>
    /// Editor drawing; nothing calls OnDrawGizmos outside the editor, so these draw nothing.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
