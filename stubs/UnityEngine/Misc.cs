// Stand-in for the Unity engine's time, input, application, sound and sight (not the real
// engine): no renderer or sound device; sounds and logs print a line, the host sets the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float time => (float)Engine.now;
    }

    public enum KeyCode { None, Space, Escape, LeftShift, A, D, S, W, T, Y }

    /// <summary>The host sets what is pressed and held, and the mouse move, for each frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        public static bool interactPressed;
        public static Vector2 mouseMove;

        public static void Clear()
        {
            pressed.Clear(); held.Clear();
            interactPressed = false;
            mouseMove = new Vector2(0, 0);
        }

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Any button name other than Interact gives false here, unlike Unity, which throws
        /// ArgumentException for a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Interact" && interactPressed;

        /// <summary>
        /// Keyboard axes jump straight to -1, 0 or 1 here, unlike Unity's default Horizontal and
        /// Vertical axes, which ease toward those values.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            "Mouse X" => mouseMove.x,
            "Mouse Y" => mouseMove.y,
            _ => throw new ArgumentException($"Input Axis {axisName} is not setup"),
        };
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>False, as in a build.</summary>
        public static bool isEditor => false;
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, spatialBlend;

        public void Play() => Console.WriteLine("sound " + clip.name + " volume " + (volume * AudioListener.volume).ToString("0.###", CultureInfo.InvariantCulture));
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        readonly List<(string function, float time)> events = new List<(string, float)>();
        public readonly List<string> triggers = new List<string>();
        float elapsed;

        public void SetTrigger(string name) => triggers.Add(name);
        /// <summary>An animation event: the function is sent with SendMessage once the animator has run that long.</summary>
        public void AddEvent(string function, float time) => events.Add((function, time));

        internal void Advance(float dt)
        {
            float before = elapsed;
            elapsed += dt;
            foreach (var e in events.Where(e => e.time > before && e.time <= elapsed).ToList()) { gameObject.SendMessage(e.function); }
        }
    }
}
