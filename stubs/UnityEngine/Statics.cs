// Stand-in for the Unity engine (UnityEngine): static services (time, input, prefs, random, log, physics),
// written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        /// <summary>
        /// Same test as GetKey: true on every frame the key is held, unlike Unity, where it is true
        /// only on the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key);
        public static void ResetInputAxes() => Engine.held.Clear();
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;

        // Every saved key and value, for the host to print.
        public static IEnumerable<KeyValuePair<string, object>> All => values;

        public static void Save()
        {
        }
    }

    public static class Random
    {
        private static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static AsyncOperation LoadLevelAsync(int index) => Engine.RequestLoadAsync(index);
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size, unlike Unity, which reports the actual window or display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Physics
    {
        // Every enabled collider of an active object is an axis-aligned box at its transform's position.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled)
                        continue;
                    Vector3 center = go.transform.position;
                    Vector3 size = new Vector3(1f, 1f, 1f);
                    if (col is BoxCollider box)
                    {
                        center = center + box.center;
                        size = box.size;
                    }
                    float distance = Entry(origin, dir, center - size / 2f, center + size / 2f);
                    if (distance >= 0f && distance <= maxDistance)
                    {
                        hits.Add(new RaycastHit { collider = col, distance = distance });
                    }
                }
            }
            return hits.ToArray();
        }

        // Slab test: distance along the ray to the box's entry point, or -1 when missed or starting inside.
        private static float Entry(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max)
        {
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return -1f;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit && enter >= 0f ? enter : -1f;
        }
    }
}
