// Stand-in for the Unity engine's player services: platform, saved prefs, log, keys, web requests
// and the plain components the game holds. What the player would open or call outside prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxEditor, WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android, WebGLPlayer }
    public enum KeyCode { Escape }
    public enum TextAnchor { LowerCenter }
    public enum RigidbodyConstraints { None, FreezeAll }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static string persistentDataPath { get; internal set; } = "data";
        public static string identifier => "com.example.arenagame";
        public static bool isEditor => platform <= RuntimePlatform.LinuxEditor;
        public static bool isMobilePlatform => platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void ExternalCall(string function, params object[] args) => Console.WriteLine("ExternalCall " + function + " " + string.Join(" ", args));
        public static void Quit() => Console.WriteLine("Quit");
    }

    // Kept in memory; Save writes them to a file under persistentDataPath, read back at the next start.
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, object> values;

        internal static Dictionary<string, object> all
        {
            get
            {
                if (loadedFrom == Application.persistentDataPath) return values;
                loadedFrom = Application.persistentDataPath;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
                        values[line[0]] = line[1] == "i" ? int.Parse(line[2]) : line[1] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(line[2]);
                return values;
            }
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

        public static bool HasKey(string key) => all.ContainsKey(key);
        public static void SetInt(string key, int value) => all[key] = value;
        public static void SetFloat(string key, float value) => all[key] = value;
        public static void SetString(string key, string value) => all[key] = value;
        public static int GetInt(string key) => all.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => all.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static string GetString(string key) => all.TryGetValue(key, out var v) && v is string s ? s : "";

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "\t" + (p.Value is int ? "i\t" + p.Value : p.Value is float f ? "f\t" + f.ToString("R", CultureInfo.InvariantCulture) : "s\t" + Uri.EscapeDataString((string)p.Value))));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The host holds keys; a key is down on the frame it is held and was not at the frame before.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing and returns nothing here; Unity unloads unused assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class WWWForm { }

    // A real request, made when created; the coroutine that yields it resumes on the next frame.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://")) bytes = File.ReadAllBytes(url.Substring(7));
                else
                {
                    // A form is sent as an empty POST body, while Unity's WWW posts the form's
                    // fields.
                    var response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new ByteArrayContent(new byte[0])).Result;
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }

        public string text => bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture => error == null && bytes != null ? new Texture2D() : null;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { public float alpha = 1; }
    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first camera on any active object, with no tag or enabled check, while
        /// Unity's Camera.main looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build index is dropped here, whereas Unity loads the scene at that index.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}
