// Stand-in for the Unity engine: values, small components, UI text, scenes and saved settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true from then on; in Unity isPlaying turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string activeScene;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>
        /// Takes effect at once and leaves the scene empty; Unity finishes loading on the next
        /// frame and fills the scene from its asset.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var o in Engine.objects) o.destroyed = true;
            Engine.objects.Clear();
            activeScene = sceneName;
        }
    }
}
