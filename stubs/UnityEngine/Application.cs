// Stand-in for the engine's Application, Screen and SystemInfo. The values a device would report are
// settable statics, so the host and tests can choose them.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder;

        /// <summary>The save folder: by default the folder named by the environment variable GAME_DATA_DIR,
        /// else ~/.local/share/home-decor-game; created if missing. Tests set a folder of their own.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null)
                {
                    string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    if (string.IsNullOrEmpty(dir))
                        dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                            ".local", "share", "home-decor-game");
                    persistentDataPath = dir;
                }
                return dataFolder;
            }
            set
            {
                Directory.CreateDirectory(value);
                dataFolder = value;
            }
        }

        /// <summary>Android by default, the platform the game targets, so its platform branches run as on
        /// a phone (the Windows-only tutorial skip stays off; with Input.touchSupported false the camera
        /// still takes the mouse path).</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static int targetFrameRate = -1;

        /// <summary>Set by Quit(); the host reads it and ends the run.</summary>
        public static bool quitRequested;

        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            Console.Out.WriteLine("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        /// <summary>The device's memory in MB; 3000 by default (above the game's 2100 MB low-end mark).</summary>
        public static int systemMemorySize = 3000;
    }
}
