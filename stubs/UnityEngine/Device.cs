/*
 * Stand-in for the Unity engine's device and runtime services (not the engine): screen, application
 * values, time, random numbers, the log, PlayerPrefs and an orthographic camera. The host may set
 * the device values; Host.Clear puts them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public enum DeviceOrientation
    {
        Portrait,
        LandscapeLeft,
    }

    public static class Screen
    {
        /// <summary>
        /// Settable so the host can pose as another device; in Unity these screen values are
        /// read-only.
        /// </summary>
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 960;
        public static float dpi { get; set; } = 320;
    }

    public static class Application
    {
        /// <summary>
        /// Settable here for the host; Unity's Application values are read-only.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string productName { get; set; } = "Gear Crusher";
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.example.gearcrusher";
        public static string unityVersion { get; set; } = "stand-in";
        public static string persistentDataPath { get; set; } = DefaultDataPath();

        internal static string DefaultDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "gear-crusher");
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float time { get { return (float)Host.time; } }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        public static float Range(float min, float max) { return min + (max - min) * (random.Next(0, 1000001) / 1000000f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds only ints, in memory, and loses them when the process ends; Unity's PlayerPrefs
        /// also stores floats and strings and writes them to disk.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Host.components.OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.enabled && c.gameObject.activeInHierarchy); }
        }

        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        /// <summary>
        /// Assumes an orthographic camera and ignores rotation; Unity also handles perspective and
        /// rotated cameras.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    /// <summary>Puts the device and the services back as they are on a new install.</summary>
    static class Device
    {
        internal static void Reset()
        {
            Screen.width = 640;
            Screen.height = 960;
            Screen.dpi = 320;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.persistentDataPath = Application.DefaultDataPath();
            PlayerPrefs.values.Clear();
            Physics2D.gravity = new Vector2(0, -9.81f);
            Facebook.Unity.FB.IsInitialized = false;
            SocialPlatforms.LocalUser.refuses = false;
            AppStore.Store.Current = new AppStore.Store();
        }
    }
}
