// Stand-in for the Unity engine's services (Debug, Time, Application, Screen, Input, PlayerPrefs, Resources,
// assets, WWW, Handheld, Physics2D, GUI and the attributes): plain versions of what the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error, unlike Unity, which writes them to its log and console.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Engine.Report(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Time
    {
        /// <summary>Game time runs only with the frames, 30 to a second.</summary>
        public const float FrameLength = 1f / 30f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get { return FrameLength; } }
        /// <summary>
        /// In this stub this is frame time, unlike Unity, where it is wall-clock time since
        /// startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // The step is a fixed 1/30 s per frame, scaled by timeScale, unlike Unity, which
            // measures the real time a frame took; 30 frames at timeScale 0.5 advance time by 0.5
            // s.
            deltaTime = FrameLength * timeScale;
            time += deltaTime;
            unscaledTime += FrameLength;
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Always reports a Linux player, whatever machine it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string version { get { return "1.0.0"; } }
        public static string bundleIdentifier { get { return "com.game.client"; } }
        public static int targetFrameRate { get; set; }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool quitting { get; private set; }
        /// <summary>
        /// Only sets the flag, which the player's frame loop checks before it stops; no Unity quit
        /// events are sent.
        /// </summary>
        public static void Quit() { quitting = true; }
        /// <summary>No browser or store on this machine: the address is only printed.</summary>
        public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1136 by 640, unlike Unity, which gives the real screen's size.
        /// </summary>
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Home = 278 }

    /// <summary>No device: no key or button is pressed and the pointer rests at the origin.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    /// <summary>Keeps its values in a file under the user's home, as the device keeps them.</summary>
    public static class PlayerPrefs
    {
        internal static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_PLAYER_DATA")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unityplayer");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        private static string FilePath { get { return Path.Combine(Folder, "PlayerPrefs.json"); } }
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Every value is kept as a string, so a number saved with SetString is read back by
        /// GetInt, unlike Unity, which keeps each key's type and gives the default on a mismatch.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        /// <summary>
        /// Each set writes the whole file at once, unlike Unity, which writes to disk on Save or on
        /// quitting.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Values)); }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mip chain are ignored; the texture holds no pixels, so Apply has nothing
        /// to upload.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public void Apply() { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader, unlike Unity, which gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }
        public Texture mainTexture { get; set; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes whichever camera is found first, unlike Unity, which takes an enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public int cullingMask { get; set; } = -1;
        /// <summary>
        /// Returns the position unchanged, unlike Unity, which projects it through the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -nearClipPlane), Vector3.forward); }
    }

    /// <summary>Loads what the game ships under src/Assets/Resources; what is not there (prefabs) is a placeholder.</summary>
    public static class Resources
    {
        private static string root;

        public static string Root
        {
            get
            {
                if (root != null) return root;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets", "Resources")))
                            return root = Path.Combine(d.FullName, "src", "Assets", "Resources");
                return root = Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets", "Resources");
            }
            set { root = value; }
        }

        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            // Loads are cached by path; an entry whose object was destroyed is loaded again.
            if (loaded.TryGetValue(path, out Object found) && found) return found;
            foreach (string ext in new[] { ".txt", ".json", ".bytes" })
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return loaded[path] = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            GameObject prefab = Engine.Asset(name);
            Type main = Engine.FindType(name);
            // A missing prefab becomes a placeholder object, with the game class of the same name
            // added when one exists, unlike Unity, which gives null for a path with no asset.
            if (main != null) prefab.AddComponent(main);
            return loaded[path] = prefab;
        }
        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is T t) return t;
            if (typeof(T) == typeof(Texture) || typeof(T) == typeof(Texture2D)) return (T)(Object)new Texture2D(1, 1) { name = path.Substring(path.LastIndexOf('/') + 1) }; // an asset is named after its file
            if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return (T)(object)go.GetComponent(typeof(T));
            return null;
        }
        /// <summary>
        /// The requested type is ignored.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) { return Load(path); }
        /// <summary>A prefab already loaded (a scene's root that prefab lines hold), or null.</summary>
        internal static GameObject Held(string path) { return loaded.TryGetValue(path, out Object found) ? found as GameObject : null; }
    }

    public static class JsonUtility
    {
        private static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return System.Text.Json.JsonSerializer.Deserialize<T>(json, options); }
        public static string ToJson(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
    }

    /// <summary>A real HTTP request (HttpClient honours HTTP_PROXY), done on its own; a coroutine can wait for it.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task task;
        private byte[] body;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, "application/x-www-form-urlencoded") { }
        public WWW(string url, byte[] postData) : this(url, postData, "application/octet-stream") { }
        private WWW(string url, byte[] postData, string contentType)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response;
                    if (postData == null) response = await client.GetAsync(url);
                    else
                    {
                        var content = new ByteArrayContent(postData);
                        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
                        response = await client.PostAsync(url, content);
                    }
                    body = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                    body = new byte[0];
                }
            });
        }

        public string url { get; }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1; no partial progress is reported.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public string error { get; private set; }
        public byte[] bytes { get { task.Wait(); return body; } }
        public string text { get { task.Wait(); return Encoding.UTF8.GetString(body); } }
        /// <summary>
        /// Always a new blank 1 by 1 texture: the response body is not decoded as an image, unlike
        /// Unity.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(1, 1); } }
        public override bool keepWaiting { get { return !isDone; } }
        public void Dispose() { }
    }

    public class Ping
    {
        public Ping(string address) { ip = address; }
        public string ip { get; }
        /// <summary>
        /// Done at once with a time of 0, unlike Unity, which measures the round trip.
        /// </summary>
        public bool isDone { get { return true; } }
        public int time { get { return 0; } }
        public void DestroyPing() { }
    }

    /// <summary>No Android device: the Java bridge reaches no Java class, so its calls do nothing.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    /// <summary>A curve through its keys, cubic Hermite between them as Unity draws it.</summary>
    public class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe[] keys { get; set; }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, t = dt == 0 ? 1 : (time - a.time) / dt;
                float t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
                    + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    /// <summary>No device: a full-screen movie ends as soon as it starts.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
        public static bool PlayFullScreenMovie(string path) { return true; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Collider2D : Behaviour { }
    public class PolygonCollider2D : Collider2D { }
    public class Collider : Behaviour { }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial { get; set; }
        /// <summary>
        /// Gives the shared material itself, unlike Unity, which makes and keeps a copy for this
        /// renderer on first access.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    /// <summary>No physics: a ray hits nothing.</summary>
    public static class Physics2D
    {
        /// <summary>
        /// Always an empty hit, which converts to false.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return new RaycastHit2D(); }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn, so no button is pressed.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
