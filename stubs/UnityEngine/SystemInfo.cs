// Stand-in for UnityEngine.SystemInfo: the device and system, as the runtime reports them.
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel => RuntimeInformation.OSArchitecture + " machine";

        public static string operatingSystem => RuntimeInformation.OSDescription;
    }
}
