// Stand-in for the Unity engine (no registry serves it): the frame loop that the host drives, time,
// input that the host feeds, the screen, the log, preferences, resources and the application.
// Engine is not a Unity type: it is the host's handle on the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Stopwatch clock = Stopwatch.StartNew();
        static int frameCount;
        static GameObject mouseTarget;

        // Destroys every object and starts the clock, the input and the scenes anew. PlayerPrefs are read
        // again from their file, as at a restart of the game.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            SceneManager.reset();
            PlayerPrefs.prefs = null;
            Social.reports.Clear();
            Application.systemLanguage = SystemLanguage.English;
            Application.lastOpenedURL = null;
            Application.isPlaying = false;
            Input.mousePosition = Vector3.zero;
            Input.held = false;
            Input.endFrame();
            mouseTarget = null;
            frameCount = 0;
            Time.time = Time.deltaTime = 0;
            clock.Restart();
        }

        // One frame: mouse messages, Start once before a behaviour's first Update, Update, then coroutines.
        public static void Frame()
        {
            float now = (float)clock.Elapsed.TotalSeconds;
            Time.deltaTime = now - Time.time;
            Time.time = now;
            frameCount++;
            Application.isPlaying = true;
            sendMouseMessages();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && runs(b))
                {
                    b.started = true;
                    call(b, "Start");
                }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && runs(b)) call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                if (!c.done && c.frame != frameCount && Time.time >= c.resumeAt) step(c);
            }
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.destroyed);
            Input.endFrame();
        }

        // Frames for the given seconds of wall-clock time, about sixty a second.
        public static void Run(float seconds)
        {
            double end = clock.Elapsed.TotalSeconds + seconds;
            do
            {
                Frame();
                Thread.Sleep(15);
            } while (clock.Elapsed.TotalSeconds < end);
        }

        // Input for the next frame, in screen pixels.
        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = Input.held = true;
        }

        public static void Move(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        public static void Release(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.held = false;
            Input.up = true;
        }

        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        static bool runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // OnMouseDown to the front 2D collider under a press, OnMouseUpAsButton on a release over the same one.
        static void sendMouseMessages()
        {
            if (Input.down)
            {
                mouseTarget = objectUnderMouse();
                mouseTarget?.SendMessage("OnMouseDown");
            }
            if (Input.up && mouseTarget != null)
            {
                if (objectUnderMouse() == mouseTarget) mouseTarget.SendMessage("OnMouseUpAsButton");
                mouseTarget = null;
            }
        }

        static GameObject objectUnderMouse()
        {
            Camera camera = Camera.main;
            if (camera == null) return null;
            return Physics2D.RaycastAll(camera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero)
                .Select(hit => hit.collider.gameObject).OrderBy(go => go.transform.position.z).FirstOrDefault();
        }

        // Calls a message method by name, non-public too; nothing happens where there is none.
        internal static void call(Component target, string methodName)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            step(c);
            return c;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits game time.
        static void step(Coroutine c)
        {
            c.frame = frameCount;
            if (!c.routine.MoveNext()) c.done = true;
            else c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Mouse button 0 and keys as the host feeds them; there are no touches.
    public static class Input
    {
        internal static bool down, held, up;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch();
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void endFrame()
        {
            down = up = false;
            keys.Clear();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static int sleepTimeout { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Portuguese, Russian, Spanish }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static bool isPlaying { get; internal set; }
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Linia");
        public static string lastOpenedURL { get; internal set; }

        // There is no browser here: the URL is logged and kept.
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }
    }

    // Integer preferences, kept in a plain file under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> prefs;
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> load()
        {
            if (prefs == null)
            {
                prefs = new Dictionary<string, int>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int split = line.LastIndexOf('=');
                        prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                    }
            }
            return prefs;
        }

        static void save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key) => load().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => load().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            load()[key] = value;
            save();
        }

        public static void DeleteAll()
        {
            load().Clear();
            save();
        }
    }

    // An asset is there when a file of that name (any extension) lies under the Resources folder shipped beside
    // the game; it holds nothing but its name.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0) return null;
            var asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    // Game Center and Google Play are sign-in services and are not rebuilt: a report is logged, kept and succeeds.
    public static class Social
    {
        public static readonly List<(string id, double progress)> reports = new List<(string, double)>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("ReportProgress: " + achievementID + " " + progress);
            reports.Add((achievementID, progress));
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Only here so that `using UnityEngine.SocialPlatforms;` compiles.
    public interface ISocialPlatform { }
}
