// Stand-in for the Steam client API: Remote Storage, kept in a folder under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace Steamworks
{
    public static class SteamRemoteStorage
    {
        private static string PathOf(string file)
        {
            return Path.Combine(Application.persistentDataPath, "SteamCloud", file);
        }

        public static bool IsCloudEnabledForAccount()
        {
            return true;
        }

        public static bool IsCloudEnabledForApp()
        {
            return true;
        }

        public static bool FileExists(string pchFile)
        {
            return File.Exists(PathOf(pchFile));
        }

        public static int GetFileSize(string pchFile)
        {
            return FileExists(pchFile) ? (int)new FileInfo(PathOf(pchFile)).Length : 0;
        }

        public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead)
        {
            if (!FileExists(pchFile))
                return 0;
            byte[] bytes = File.ReadAllBytes(PathOf(pchFile));
            int count = Math.Min(Math.Min(cubDataToRead, pvData.Length), bytes.Length);
            Array.Copy(bytes, pvData, count);
            return count;
        }

        public static bool FileWrite(string pchFile, byte[] pvData, int cubData)
        {
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "SteamCloud"));
            using (FileStream stream = File.Create(PathOf(pchFile)))
                stream.Write(pvData, 0, cubData);
            return true;
        }
    }
}
