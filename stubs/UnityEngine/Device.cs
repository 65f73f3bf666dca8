// Stand-in for the Unity engine: the device. SystemInfo reports this machine (the setting DEVICE_ID, if set,
// is the device's unique id); the keys and touches come from the host through Input.Press and Input.Touch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>Where the host's last touch is (a screen point; see Camera.ScreenToWorldPoint).</summary>
        public static Vector3 mousePosition { get; private set; }

        /// <summary>The host touches the screen at that point; it sends OnMouseDown/Drag/Up to the touched object itself.</summary>
        public static void Touch(Vector3 point)
        {
            mousePosition = point;
        }

        /// <summary>The host presses a key: GetKeyDown sees it during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            lock (pressed)
            {
                pressed.Add(key);
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (pressed)
            {
                return pressed.Contains(key);
            }
        }

        internal static void EndFrame()
        {
            lock (pressed)
            {
                pressed.Clear();
            }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;

        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string deviceModel
        {
            get { return Read("/sys/class/dmi/id/product_name") ?? "PC"; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        /// <summary>The setting DEVICE_ID, else this machine's id (/etc/machine-id), else its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("DEVICE_ID");
                return string.IsNullOrEmpty(id) ? Read("/etc/machine-id") ?? Environment.MachineName : id;
            }
        }

        private static string Read(string path)
        {
            try
            {
                string s = File.ReadAllText(path).Trim();
                return s.Length > 0 ? s : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
