// Stand-in for the Unity engine: the log calls src/ makes, each written to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true here, while Unity gives false in a release player.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        /// <summary>
        /// The context is ignored here, unlike in Unity's editor console.
        /// </summary>
        public static void LogFormat(Object context, string format, params object[] args) { LogFormat(format, args); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarning(string.Format(format, args)); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { LogErrorFormat(format, args); }

        public static void LogException(Exception exception) { LogError(exception); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
            Console.WriteLine("Line {0} - {1} {2}", start, end, color);
        }
    }
}
