// Stand-in for the Unity engine: the log, the application and device (an Android one), and the
// inspector attributes (they do nothing here).
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum RuntimePlatform { Android = 11 }

    public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }

    /// <summary>Each message is a line on Console.Out (warnings and errors prefixed) and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, "", message, "");
        public static void LogWarning(object message) => Write(LogType.Warning, "Warning: ", message, "");
        public static void LogError(object message) => Write(LogType.Error, "Error: ", message, "");
        /// <summary>As Unity's console shows a script's exception: its type and message, here with the method that threw.</summary>
        internal static void LogException(Exception e) =>
            Write(LogType.Exception, "Error: ", e.GetType().Name + ": " + e.Message + (e.TargetSite == null ? "" : " (in " + e.TargetSite.DeclaringType?.Name + "." + e.TargetSite.Name + ")"), e.StackTrace ?? "");

        static void Write(LogType type, string prefix, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text);
            Application.Log(text, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        internal static void Log(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier { get; set; } = "";
        public static string version { get; set; } = "";
        public static string persistentDataPath { get; set; } = "";

        /// <summary>Set by Quit (stand-in only); the host ends then.</summary>
        public static bool quitRequested { get; internal set; }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Generic Android";
    }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class HideInInspector : Attribute { }

    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public sealed class MultilineAttribute : Attribute { }
}
