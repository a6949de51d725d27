// Stand-in for Unity's value types, physics, audio, UI text, PlayerPrefs, Debug, Time and
// Resources (UnityEngine, UnityEngine.UI): only the members that the game's scripts, the example
// and the tests call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
    }

    public struct Bounds
    {
        public Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size)
        {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
        }

        public bool Contains(Vector3 p) => p.x >= min.x && p.y >= min.y && p.z >= min.z && p.x <= max.x && p.y <= max.y && p.z <= max.z;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size;

        public Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never returns to false, unlike Unity, where it drops when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory, unlike Unity, which saves PlayerPrefs to disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static Dictionary<string, string> strings = new Dictionary<string, string>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static string GetString(string key) => strings.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => strings[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Resources
    {
        // A file of that name, any extension, under Resources/ beside the program; the art itself
        // is not read, the object only bears its name and stays out of the scene.
        public static Object Load(string path, Type type)
        {
            // The type argument is ignored and a GameObject is returned, unlike Unity, which loads
            // the asset as that type.
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0)
                return null;
            var prefab = new GameObject(Path.GetFileName(path));
            Engine.scene.Remove(prefab);
            return prefab;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
