// Stand-in for UnityEngine.Application (Unity engine): a Chinese-language phone; data folders from the environment.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;

        // GAME_DATA_DIR when set, otherwise a folder under the system temp folder.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // The StreamingAssets folder beside the running program.
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static int targetFrameRate { get; set; } = -1;

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
    }
}
