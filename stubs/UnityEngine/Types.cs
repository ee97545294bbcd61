// Stand-in for the Unity engine (not Unity itself): values, platform and services, with only the
// members that the game's scripts call. The host program sets the platform fields.
using System;
using System.Net;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
    }

    /// <summary>Keeps the Euler angles it was made from, each in [0, 360) as the engine reports them.</summary>
    public struct Quaternion
    {
        private Vector3 angles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public Vector3 eulerAngles { get { return angles; } }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { angles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
        public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
    }

    public struct Touch { }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { lock (random) return min >= max ? min : random.Next(min, max); }
    }

    public static class Time
    {
        /// <summary>Each frame advances the clock by this much game time (times timeScale).</summary>
        public const float frameLength = 1f / 30f;
        public static float time { get; private set; }
        public static float timeScale = 1f;
        public static float deltaTime { get { return frameLength * timeScale; } }
        internal static void Advance() { time += frameLength * timeScale; }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 1280;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum KeyCode { None, Escape, F12 }

    public static class Input
    {
        internal static KeyCode keyDown;
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WP8Player }
    public enum SystemLanguage { Chinese, ChineseSimplified, English }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string persistentDataPath = ".";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { Debug.Log("Quit"); }
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.levelToLoad = index; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real HTTP GET on a worker thread; a coroutine that yields it resumes when it is done.</summary>
    public sealed class WWW
    {
        private volatile bool done;
        public string error { get; private set; }
        public bool isDone { get { return done; } }

        public WWW(string url)
        {
            new Thread(() =>
            {
                try { new WebClient().DownloadData(url); }
                catch (Exception ex) { error = ex.Message; }
                done = true;
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>Calls the static method of the same name on the class in the program whose full C# name is
    /// the Java class name: the platform side's stand-in.</summary>
    public class AndroidJavaClass
    {
        private readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(className);
                if (type == null) continue;
                type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public).Invoke(null, args);
                return;
            }
            Debug.Log("AndroidJavaClass: no class " + className);
        }
    }
}
