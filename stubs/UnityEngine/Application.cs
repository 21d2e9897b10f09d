// Stand-in for UnityEngine's Application and RuntimePlatform (headless): the data folder comes from the
// GAME_DATA_DIR setting (default ./GameData), the platform is never Android, Quit ends the start's loop.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// GAME_DATA_DIR, or GameData under the current directory; created when missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Directory.GetCurrentDirectory(), "GameData");
                }
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// Sets Host.QuitRequested; the start ends its loop on it.
        /// </summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }

    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13,
    }
}
