// Stand-in for the engine's Debug log: every message goes to standard output, warnings and errors prefixed.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
