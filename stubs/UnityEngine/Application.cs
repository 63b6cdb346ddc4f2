// Stand-in for UnityEngine.Application: facts about the running program; Quit and OpenURL print what they were asked.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath;

        public static bool isEditor => false;

        public static bool isPlaying => true;

        public static bool isFocused => true;

        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Path.GetTempPath(), "standin-persistent-data");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set => dataPath = value;
        }

        public static string absoluteURL { get; set; } = "";

        /// <summary>
        /// Prints only; Unity closes the player.
        /// </summary>
        public static void Quit() => Console.Out.WriteLine("[Application] Quit");

        public static void OpenURL(string url) => Console.Out.WriteLine("[Application] OpenURL " + url);
    }
}
