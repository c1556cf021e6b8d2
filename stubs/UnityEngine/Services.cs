// Stand-in for the Unity engine's services: Time, Application, Debug, PlayerPrefs (kept in a file whose
// path is the setting GAME_PREFS), Input, yield instructions, WWW (no network here: every request ends
// with an error), RemoteSettings (values from a key=value file whose path is the setting
// GAME_REMOTE_SETTINGS), Handheld's activity indicator, Social's leaderboards and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
    }

    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8, OSXPlayer = 1 }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Always reports Android here, whatever machine runs the game, unlike Unity, which reports
        /// the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => "com.example.footballgame";
        /// <summary>
        /// Only logs the address here, unlike Unity, which opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the host and tests may redirect it.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) => Output(message?.ToString() ?? "Null");
        public static void LogError(object message) => Output("Error: " + message);
        public static void LogException(Exception e) => Output("Exception: " + e);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(Path.GetTempPath(), "game-playerprefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? File.ReadAllLines(loadedFrom).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>
        /// Every set writes the whole file at once here, unlike Unity, which keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        /// <summary>The host presses a key; GetKeyDown answers true for the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        internal static void EndFrame() => pressed.Clear();
    }

    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class WWW : AsyncOperation
    {
        public string error => "Cannot resolve destination host";
        public WWW(string url) { isDone = true; }
    }

    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>Asks the service; its answer arrives on a later frame, read from the settings file.</summary>
        public static void ForceUpdate()
        {
            var host = new GameObject("RemoteSettingsRequest").AddComponent<Request>();
            host.Invoke("Answer", Engine.FrameTime);
        }
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;

        internal class Request : MonoBehaviour
        {
            void Awake() => DontDestroyOnLoad(gameObject);
            void Answer()
            {
                var path = Environment.GetEnvironmentVariable("GAME_REMOTE_SETTINGS");
                values = path != null && File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim())
                    : new Dictionary<string, string>();
                Updated?.Invoke();
                Destroy(gameObject);
            }
        }
    }

    public enum AndroidActivityIndicatorStyle { Large = 0 }

    public static class Handheld
    {
        /// <summary>
        /// These three only log a line here, unlike Unity, which sets up, shows and hides a spinner
        /// on the device.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Debug.Log("Handheld: activity indicator style " + style);
        public static void StartActivityIndicator() => Debug.Log("Handheld: activity indicator on");
        public static void StopActivityIndicator() => Debug.Log("Handheld: activity indicator off");
    }

    /// <summary>The platform's leaderboards: keeps the best score per board and prints them when shown.</summary>
    public static class Social
    {
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.TryGetValue(board, out var best) || score > best) scores[board] = score;
            Debug.Log("Leaderboard " + board + ": reported " + score);
            callback?.Invoke(true);
        }
        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboard UI");
            foreach (var pair in scores.OrderBy(p => p.Key)) Debug.Log("  " + pair.Key + ": " + pair.Value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadScene(sceneName);
    }
}
