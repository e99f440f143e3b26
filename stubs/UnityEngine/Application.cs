// Stand-in for the Unity engine: Application (paths, platform, language, quit, level loading).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static int level;

        /// <summary>The folder of GAME_SAVE_DIR, else game-save in the temp folder; created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>From GAME_LANGUAGE (a SystemLanguage name), else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out lang) ? lang : SystemLanguage.English;
            }
        }

        public static void Quit() { EngineRuntime.quitRequested = true; }

        public static int loadedLevel { get { return level; } }

        /// <summary>At the end of the frame, the scene's objects (all but DontDestroyOnLoad ones) go and
        /// EngineRuntime.onLoadLevel is called with the index as text, for the host to build the level.</summary>
        public static void LoadLevel(int index)
        {
            level = index;
            EngineRuntime.levelToLoad = index.ToString();
        }

        public static void LoadLevel(string name)
        {
            EngineRuntime.levelToLoad = name;
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer, LinuxPlayer
    }

    public enum SystemLanguage
    {
        Chinese = 6, English = 10
    }
}
