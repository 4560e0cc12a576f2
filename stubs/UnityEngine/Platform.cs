// Stand-in for the Unity engine (UnityEngine.dll): Application, Screen, SystemInfo, PlayerPrefs, Debug and their enums. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage { Arabic = 1, Chinese = 6, Dutch = 9, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Polish = 27, Portuguese = 28, Russian = 30, Spanish = 34, Thai = 36, Turkish = 37, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        static string persistentPath;

        // A host may point it elsewhere; by default Unity's folder for the company and product on Linux.
        public static string persistentDataPath
        {
            get
            {
                string path = persistentPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config/unity3d/ValviRia/Game");
                Directory.CreateDirectory(path);
                return path;
            }
            set
            {
                persistentPath = value;
            }
        }

        public static string dataPath
        {
            // Gives the application's base directory, while Unity gives the player's data folder.
            get { return AppContext.BaseDirectory; }
        }

        /// <summary>
        /// Settable here and LinuxPlayer by default; Unity's is read-only and reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        // The language of the user's culture when Unity names it, else Unknown.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string cultureName = CultureInfo.CurrentUICulture.EnglishName;
                SystemLanguage language;
                // A language this enum does not list, such as Swedish, gives Unknown here, though
                // Unity's enum names it.
                if (Enum.TryParse(cultureName.Split(' ')[0], out language) && char.IsLetter(cultureName[0]))
                {
                    return language;
                }
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Settable here and fixed at local area network by default; Unity's is read-only and
        /// reflects the device's connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static int targetFrameRate { get; set; }

        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>
        /// Only records the URL, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
        }

        public static event LogCallback logMessageReceived;

        internal static void Log(string message, LogType type)
        {
            logMessageReceived?.Invoke(message, "", type);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static int width
        {
            // Width and height are fixed at 1920 by 1080, while Unity reports the actual screen or
            // window size.
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }
    }

    // Kept in PlayerPrefs.json in the persistent data folder, each value's text after a letter for its type.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFolder;

        static string FilePath
        {
            get { return Path.Combine(loadedFolder, "PlayerPrefs.json"); }
        }

        // The values saved in the persistent data folder, read again when that folder changes.
        static Dictionary<string, object> Values
        {
            get
            {
                string folder = Application.persistentDataPath;
                // Pointing Application.persistentDataPath at another folder makes the next access
                // reload from there and drop unsaved values; in Unity that path cannot be set, so
                // the store never moves this way.
                if (values == null || loadedFolder != folder)
                {
                    loadedFolder = folder;
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        Dictionary<string, string> saved = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
                        foreach (KeyValuePair<string, string> pair in saved)
                        {
                            string text = pair.Value.Substring(1);
                            if (pair.Value[0] == 'i')
                            {
                                values[pair.Key] = int.Parse(text, CultureInfo.InvariantCulture);
                            }
                            else if (pair.Value[0] == 'f')
                            {
                                values[pair.Key] = float.Parse(text, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                values[pair.Key] = text;
                            }
                        }
                    }
                }
                return values;
            }
        }

        static T GetValue<T>(string key, T defaultValue)
        {
            object value;
            if (Values.TryGetValue(key, out value) && value is T typed)
            {
                return typed;
            }
            return defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return GetValue(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return GetValue(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return GetValue(key, defaultValue);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            Dictionary<string, object> current = Values;
            Dictionary<string, string> saved = current.ToDictionary(pair => pair.Key, pair => (pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(saved));
        }
    }

    public static class Debug
    {
        // Written to the console and handed to Application.logMessageReceived.
        static void Write(object message, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(text);
            Application.Log(text, type);
        }

        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }
    }
}
