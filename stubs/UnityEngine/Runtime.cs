// Stand-in for the Unity engine: time, input, screen, settings storage, logging, waiting,
// web requests and scene management.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        internal static float frameDelta;

        public static float time { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>Scaled seconds of this frame; inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
    }

    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key.ToString());
        /// <summary>
        /// Only the left button (0) can report a press here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static int touchCount => Engine.touches.Length;
        public static Touch[] touches => Engine.touches.ToArray();
        public static Touch GetTouch(int index) => Engine.touches[index];
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.CurrentDirectory, "save");

        /// <summary>The data folder, which always exists, as on a device; a host or a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }
    }

    /// <summary>Settings kept in a file in the data folder, so they last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each change goes to disk at once, whereas Unity holds changes in memory until
            // PlayerPrefs.Save or a normal quit.
            Write();
        }

        static void Write()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v.StartsWith("s:") ? v.Substring(2) : "";
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : 0;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled) Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Engine.Errors.Add(message?.ToString());
            if (unityLogger.logEnabled) Console.Error.WriteLine(message);
        }

        /// <summary>Draws in the editor's scene view, which a player build does not have.</summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real HTTP request (GET, or POST with postData) that runs while the frames go on.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        internal static readonly List<Task> pending = new List<Task>();

        readonly Task task;
        string failure;
        byte[] data = new byte[0];

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            pending.RemoveAll(t => t.IsCompleted);
            task = Fetch(url, postData, headers);
            pending.Add(task);
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                foreach (var h in headers ?? new Dictionary<string, string>())
                    request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var response = await client.SendAsync(request).ConfigureAwait(false);
                data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        public bool isDone => task.IsCompleted;
        public string error => isDone ? failure : null;
        public byte[] bytes => isDone ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        /// <summary>Sized from the PNG header; other data gives Unity's 8 by 8 error texture.</summary>
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                return png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
            }
        }

        static int BigEndian(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame; an unregistered name is only an error message.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
