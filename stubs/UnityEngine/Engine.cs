// Stand-in for the Unity engine, which no registry serves and which is not rebuilt: time, maths,
// logging, storage, the application, scenes, events and the UI components that the menu calls.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, whereas Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public static class Mathf
    {
        public static float Abs(float value) { return Math.Abs(value); }

        /// <summary>
        /// A critically damped spring over one frame: it nears the target and reaches it only in the limit.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 2f / smoothTime, t = Time.deltaTime, offset = current - target;
            float rate = currentVelocity + omega * offset, decay = (float)Math.Exp(-omega * t);
            currentVelocity = (currentVelocity - omega * rate * t) * decay;
            return target + (offset + rate * t) * decay;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) ? (int)v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) ? (string)v : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static string identifier => "com.DefaultCompany.MenuScene";
        public static bool hasQuit { get; private set; }
        /// <summary>
        /// Only prints the address, whereas Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Opening " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application quits");
            hasQuit = true;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float width, height;
        public Rect(float width, float height) { this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color green => new Color(0, 1, 0, 1);
    }

    /// <summary>
    /// A blank placeholder of the given size.
    /// </summary>
    public class Sprite : Object
    {
        public Rect rect { get; }
        public Sprite(Rect rect) { this.rect = rect; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing, whereas Unity emits the given number of particles.
        /// </summary>
        public void Emit(int count) { }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Prints the object's name instead of playing a clip, as Unity would.
        /// </summary>
        public void Play() { Console.WriteLine("Sound: " + name); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string loading;

        /// <summary>
        /// Reports the scene; at the next frame the current scene's objects end.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("Loading scene " + sceneName);
            loading = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
