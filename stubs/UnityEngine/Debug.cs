// Stand-in for UnityEngine's Debug (headless): every message goes to Host.Log and the console.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Prefixes warnings, errors and exceptions, then passes each message to Host.Write.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Write(Text(message));
        }

        public static void LogWarning(object message)
        {
            Host.Write("[Warning] " + Text(message));
        }

        public static void LogError(object message)
        {
            Host.Write("[Error] " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            Host.Write("[Exception] " + exception);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
