// Stand-in for Unity's Application and RuntimePlatform (engine not available here).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>Env UNITY_DATA_PATH if set, else &lt;temp&gt;/unity-standin; created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "unity-standin");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform =>
            RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
            : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer
            : RuntimePlatform.LinuxPlayer;
    }
}
