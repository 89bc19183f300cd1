// Stand-in for the Unity engine: time, logging, application, input, device settings, JSON and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        internal const double Step = 0.02;
        internal static double timeD, unscaledTimeD;
        internal static bool inFixed;
        static float s_DeltaTime;
        internal static void Advance()
        {
            s_DeltaTime = (float)(Step * timeScale);
            unscaledTimeD += Step;
            timeD += Step * timeScale;
        }
        internal static void Reset()
        {
            timeD = unscaledTimeD = 0; s_DeltaTime = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false;
        }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime => inFixed ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime => inFixed ? fixedUnscaledDeltaTime : (float)Step;
        public static float fixedUnscaledDeltaTime => timeScale > 0 ? fixedDeltaTime / timeScale : fixedDeltaTime;
        public static float time => (float)timeD;
        public static float unscaledTime => (float)unscaledTimeD;
        public static float realtimeSinceStartup => (float)unscaledTimeD;
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        class Logger : ILogger { public bool logEnabled { get; set; } = true; }
        public static ILogger unityLogger { get; } = new Logger();

        static void Write(string prefix, object message, bool error)
        {
            if (!unityLogger.logEnabled) return;
            var text = prefix + (message ?? "Null");
            if (error) Console.Error.WriteLine(text); else Console.WriteLine(text);
        }
        public static void Log(object message) => Write("", message, false);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args), false);
        public static void LogWarning(object message) => Write("Warning: ", message, false);
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args), false);
        public static void LogError(object message) => Write("Error: ", message, true);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args), true);
        public static void LogException(Exception exception) => Write("Exception: ", exception, true);
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, WindowsPlayer = 2, Android = 11 }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string dataPath => AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static bool isEditor => false;
        public static string version => "1.0.0";
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
    }

    public enum KeyCode { UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Q = 113 }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static readonly Dictionary<string, bool> s_Buttons = new Dictionary<string, bool>();
        static readonly HashSet<int> s_MouseDown = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetButton(string buttonName) => s_Buttons.TryGetValue(buttonName, out var v) && v;
        public static bool GetMouseButtonDown(int button) => s_MouseDown.Contains(button);

        // Host and test side: a key pressed (or released) counts as down (or up) for the next frame.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && s_Held.Add(key)) s_Down.Add(key);
            if (!pressed && s_Held.Remove(key)) s_Up.Add(key);
        }
        public static void SetMouseButtonDown(int button, bool down)
        {
            if (down) s_MouseDown.Add(button); else s_MouseDown.Remove(button);
        }

        internal static void EndFrame()
        {
            s_Down.Clear(); s_Up.Clear(); s_MouseDown.Clear();
        }
        internal static void Reset()
        {
            EndFrame(); s_Held.Clear(); s_Axes.Clear(); s_Buttons.Clear();
            mousePosition = Vector3.zero; touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Desktop";
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    public enum ShadowQuality { Disable, All }

    public static class QualitySettings
    {
        static int s_Level = 2;
        public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() => s_Level;
        public static void SetQualityLevel(int index) => s_Level = Math.Clamp(index, 0, names.Length - 1);
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        internal static void Reset() { s_Level = 2; shadows = ShadowQuality.All; }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);
    }

    public static class Social
    {
        public static ILocalUser localUser { get; private set; } = new LocalUser();
        internal static void Reset() => localUser = new LocalUser();
        public static void ShowAchievementsUI() => Console.WriteLine("Social.ShowAchievementsUI");
        public static void ShowLeaderboardUI() => Console.WriteLine("Social.ShowLeaderboardUI");
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine($"Social.ReportProgress: {achievementID} {progress}");
            callback?.Invoke(localUser.authenticated);
        }
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine($"Social.ReportScore: {board} {score}");
            callback?.Invoke(localUser.authenticated);
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string id => authenticated ? "local-user" : "0";
            public string userName => authenticated ? "LocalUser" : "";
            public void Authenticate(Action<bool, string> callback)
            {
                authenticated = true;
                callback?.Invoke(true, null);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool, string> callback);
        bool authenticated { get; }
    }
}
