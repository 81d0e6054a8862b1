// Stands in for Unity's static services (not Unity itself): input, screen, time, random numbers,
// resources, application, stored preferences, the cursor and scene loading.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>In pixels; the Player sets it from a world point.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(string name) => Engine.keys.Contains(name);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>An int from min up to max, max left out.</summary>
        public static int Range(int min, int max) => min >= max ? min : generator.Next(min, max);

        public static void InitState(int seed) => generator = new System.Random(seed);
    }

    public static class Resources
    {
        /// <summary>The prefab that the Player registered under path, or null.</summary>
        public static T Load<T>(string path) where T : Object => Engine.LoadPrefab(path) as T;
    }

    public static class Application
    {
        static string path;

        /// <summary>The folder Assets under the current directory, unless a test points it elsewhere.</summary>
        public static string dataPath
        {
            get => path ?? Path.GetFullPath("Assets");
            set => path = value;
        }

        public static void Quit() => Engine.Quit();
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new();

        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene after the current frame; an unknown name prints an error.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}
