// Stand-in for the Unity engine: Debug (console log) and UnityException.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        // Lines are drawn only in the editor's scene view; nothing to show here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
