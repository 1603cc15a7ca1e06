// Stand-in for the Unity engine's static services: time, levels, saved settings, sound and input, all kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime
        {
            get { return PlayerLoop.frameTime * timeScale; }
        }
    }

    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(int index)
        {
            PlayerLoop.levelToLoad = index;
        }

        public static void LoadLevel(string name)
        {
            LoadLevel(Array.IndexOf(PlayerLoop.levels, name));
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Environment.Exit(0);
        }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return PlayerLoop.key == key;
        }

        /// <summary>
        /// Both key queries give the same answer here, true for the key set this frame; in Unity,
        /// GetKey stays true while the key is held and GetKeyDown only in the frame it goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return PlayerLoop.key == key;
        }
    }
}
