// Stand-in for the rest of the Unity engine API the scripts call (UnityEngine): vectors, input,
// screen, physics raycasts in a plain model, cameras, assets, audio, PlayerPrefs, WWW, scene loading
// (UnityEngine.SceneManagement) and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public enum Space { World, Self }
    public enum ScreenOrientation { Portrait, LandscapeLeft }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown, fire1Up;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 can report a press here, whereas Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
        /// <summary>
        /// Any name but "Fire1" gives false in this stub, unlike Unity, which throws
        /// ArgumentException for a button that is not set up.
        /// </summary>
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && fire1Up; }
        public static void Clear() { mouseButtonDown = fire1Up = false; touches = new Touch[0]; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, whereas Unity reports the actual screen size.
        /// </summary>
        public static int width = 1080, height = 1920;
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static void Quit() { Host.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public sealed class HideInInspector : Attribute { }

    /// <summary>A screen point is a world x,y; the ray hits the nearest active, enabled box that holds it.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            foreach (BoxCollider box in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>().ToList())
            {
                Vector3 p = box.transform.position, s = box.transform.lossyScale;
                if (box.enabled && Math.Abs(ray.origin.x - p.x) * 2 < Math.Abs(box.size.x * s.x) && Math.Abs(ray.origin.y - p.y) * 2 < Math.Abs(box.size.y * s.y)
                    && (hit.transform == null || p.z < hit.transform.position.z))
                    hit.transform = box.transform;
            }
            return hit.transform != null;
        }
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
        public float depth;
        /// <summary>
        /// This stub does not check the camera's enabled flag, but Unity's Camera.main returns only
        /// an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Host.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>(); } }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
        bool own;
        /// <summary>The renderer's own copy of its material, made on first use.</summary>
        public Material material { get { if (!own) { own = true; sharedMaterial = new Material(sharedMaterial); } return sharedMaterial; } }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string state;
        /// <summary>
        /// This stub only records the name, plays nothing, and accepts an unknown state silently,
        /// whereas Unity logs a warning for it.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here, but in Unity it turns false by itself when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Every asset is a blank placeholder named after its path.</summary>
    public static class Resources
    {
        /// <summary>
        /// This stub never gives null, even for a path with no asset, unlike Unity, which returns
        /// null.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void DeleteAll() { prefs.Clear(); Save(); }

        /// <summary>Host side: keeps the prefs in this file from now on.</summary>
        public static void UseFile(string path)
        {
            file = path;
            prefs.Clear();
            if (File.Exists(path))
                foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')))
                    prefs[f[1]] = f[0] == "i" ? (object)int.Parse(f[2]) : f[2];
        }

        static void Set(string key, object value) { prefs[key] = value; Save(); }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "i\t" : "s\t") + p.Key + "\t" + p.Value));
        }
    }

    public class WWWForm
    {
        internal Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
    }

    /// <summary>A real HTTP POST of the form, done at once; a coroutine yielding it resumes next frame.</summary>
    public class WWW : IDisposable
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text = "", error;

        public WWW(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage r = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = r.Content.ReadAsStringAsync().Result;
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        public void Dispose() { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        internal string scene;
        public bool isDone, allowSceneActivation = true;
        public float progress;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The load happens on a later frame, through the builder the host registered.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Host.scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            // allowSceneActivation is never read here, so false does not hold the load back as it
            // does in Unity, where progress stops at 0.9.
            return Host.pending = new AsyncOperation { scene = sceneName };
        }
    }
}
