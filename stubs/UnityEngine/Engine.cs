// Stand-in for the Unity engine, not Unity itself: camera, sound, settings, time, files, log, random.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }

    // An orthographic camera on a 1920 by 1080 screen, 100 pixels a unit.
    public class Camera : Component
    {
        public static Camera main => Object.FindAnyObjectByType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 960) / 100, (position.y - 540) / 100);
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Sprite : Object
    {
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s, while Unity measures deltaTime from real frame time.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Application
    {
        public static string dataPath;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new() { IncludeFields = true };

        /// <summary>
        /// Writes public fields and public properties but skips private [SerializeField] fields;
        /// Unity's JsonUtility writes those fields and ignores properties.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
