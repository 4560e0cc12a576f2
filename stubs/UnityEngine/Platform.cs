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
		static string pdp;
		public static string persistentDataPath
		{
			get { var p = pdp ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config/unity3d/ValviRia/Game"); Directory.CreateDirectory(p); return p; }
			set => pdp = value;
		}
		public static string dataPath => AppContext.BaseDirectory;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) && char.IsLetter(CultureInfo.CurrentUICulture.EnglishName[0]) ? l : SystemLanguage.Unknown;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; }
		public static readonly List<string> OpenedURLs = new();
		public static void OpenURL(string url) => OpenedURLs.Add(url);
		public static event LogCallback logMessageReceived;
		internal static void Log(string s, LogType t) => logMessageReceived?.Invoke(s, "", t);
	}
	public static class Screen
	{
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static int width => 1920;
		public static int height => 1080;
	}
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
	public static class SystemInfo
	{
		public static string deviceName => Environment.MachineName;
		public static string operatingSystem => RuntimeInformation.OSDescription;
		public static string deviceUniqueIdentifier => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
	}
	public static class PlayerPrefs
	{
		static Dictionary<string, object> d;
		static string at;
		static string F => Path.Combine(at, "PlayerPrefs.json");
		static Dictionary<string, object> D
		{
			get
			{
				var p = Application.persistentDataPath;
				if (d == null || at != p)
				{
					at = p; d = new();
					if (File.Exists(F)) foreach (var (k, v) in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(F)))
							d[k] = v[0] == 'i' ? int.Parse(v[1..], CultureInfo.InvariantCulture) : v[0] == 'f' ? float.Parse(v[1..], CultureInfo.InvariantCulture) : v[1..];
				}
				return d;
			}
		}
		static T G<T>(string k, T def) => D.TryGetValue(k, out var v) && v is T t ? t : def;
		public static void SetString(string key, string value) => D[key] = value ?? "";
		public static string GetString(string key, string defaultValue = "") => G(key, defaultValue);
		public static void SetFloat(string key, float value) => D[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => G(key, defaultValue);
		public static void SetInt(string key, int value) => D[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => G(key, defaultValue);
		public static bool HasKey(string key) => D.ContainsKey(key);
		public static void DeleteAll() => D.Clear();
		public static void Save() { var x = D; File.WriteAllText(F, JsonSerializer.Serialize(x.ToDictionary(p => p.Key, p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + Convert.ToString(p.Value, CultureInfo.InvariantCulture)))); }
	}
	public static class Debug
	{
		static void W(object m, LogType t) { var s = m?.ToString() ?? "Null"; Console.WriteLine(s); Application.Log(s, t); }
		public static void Log(object message) => W(message, LogType.Log);
		public static void LogWarning(object message) => W(message, LogType.Warning);
		public static void LogError(object message) => W(message, LogType.Error);
	}
}
