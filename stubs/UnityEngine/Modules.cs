// Stand-in for Unity (UnityEngine): saved values, camera, physics, animation, audio, rendering
// assets, immediate-mode GUI, screen, application and console, with only the members that the
// game's scripts and the example host call. Not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Kept in memory. Save() writes them to FilePath, and the first use reads that file back, so
    /// they last between runs as Unity's do; with no FilePath they stay in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        public static string FilePath;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (FilePath == null || !File.Exists(FilePath)) return values;
                foreach (string[] line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                {
                    if (line[0] == "int") values[line[1]] = int.Parse(line[2], CultureInfo.InvariantCulture);
                    else if (line[0] == "float") values[line[1]] = float.Parse(line[2], CultureInfo.InvariantCulture);
                    else values[line[1]] = line[2];
                }
                return values;
            }
        }

        public static IEnumerable<KeyValuePair<string, object>> All { get { return Values.OrderBy(v => v.Key, StringComparer.Ordinal); } }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            if (FilePath == null) return;
            File.WriteAllLines(FilePath, Values.Select(v => string.Join("\t",
                v.Value is int ? "int" : v.Value is float ? "float" : "string", v.Key, Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
        }
    }

    public class Camera : Behaviour
    {
        // The active camera tagged MainCamera.
        public static Camera main
        {
            get { return Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); }
        }

        // A plain projection along the world's z axis, centred on the screen; z is the depth.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x + Screen.width / 2f, d.y + Screen.height / 2f, d.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray always points along world z, whatever the camera's rotation, while Unity's
            // follows the camera's view.
            return new Ray(transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0f), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public static class Physics
    {
        // The nearest enabled box of an active object that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // Boxes are axis-aligned and ignore rotation and scale. A ray that starts inside a box
            // hits it at distance 0, whereas Unity reports no hit for a collider the ray starts
            // inside.
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Engine.LiveObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider>()).Where(b => b && b.enabled))
            {
                float near = 0f, far = float.MaxValue;
                Vector3 centre = box.transform.position;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] c = { centre.x, centre.y, centre.z }, s = { box.size.x / 2f, box.size.y / 2f, box.size.z / 2f };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0f)
                    {
                        if (Math.Abs(o[i] - c[i]) > s[i]) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (c[i] - s[i] - o[i]) / d[i], t2 = (c[i] + s[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance)
                    hit = new RaycastHit { collider = box, distance = near, point = ray.origin + ray.direction * near };
            }
            return hit.collider;
        }
    }

    public class Animator : Behaviour
    {
        public string state;
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName) { state = stateName; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class GUIStyle { }

    public static class GUI
    {
        // The labels drawn in this frame's OnGUI, kept for the host to show.
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    public enum ScreenOrientation { Landscape }

    public static class Screen
    {
        public static ScreenOrientation orientation;
        public static int width = 1280, height = 720;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void OpenURL(string url) { Debug.Log("open " + url); }
        /// <summary>
        /// This only raises quitting, and unlike a Unity player the program keeps running.
        /// </summary>
        public static void Quit() { if (quitting != null) quitting(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
