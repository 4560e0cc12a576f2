/*
 * Static helpers exposed to Lua for asset and Lua-script loading, string parsing and formatting,
 * Unix-time conversion, device information, geographic distance and small Unity component
 * settings. The only shared state is GameType. Once SetLoadAssetGameType gives it a nonzero value,
 * LoadResource (when asked) and LoadLuaFile first try the name with "_GameType" plus that number
 * appended, then fall back to the plain name. FormatStr fills single-digit placeholders and does
 * the work for LuaFormatStr, which turns a Lua table into its argument array. Most of the parsers
 * split on '#'.
 */
using Bundle;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using XLua;
using System.Text.RegularExpressions;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// 公共工具类
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public static class CommonTool
{
    /// <summary>
    /// Zero turns off the variant lookup; only SetLoadAssetGameType changes it.
    /// </summary>
    private static int GameType = 0;

    #region 公共方法
    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="resPath"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static UnityEngine.Object LoadResource(string resPath, LoadBundleType type)
    {
        // Passes the enum member's name as the type string and skips the game-type variant lookup.
        return LoadResource(resPath, type.ToString());
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="resPath"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static UnityEngine.Object LoadResource(string resPath, string type, bool isLoadWithGameType = false)
    {
        string temStr = string.Empty;
        return LoadResource(resPath, type, isLoadWithGameType, ref temStr);
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="resPath"></param>
    /// <param name="type"></param>
    /// <param name="isLoadWithGameType"></param>
    /// <param name="newFileName"></param>
    /// <returns></returns>
    public static UnityEngine.Object LoadResource(string resPath, string type, bool isLoadWithGameType, ref string newFileName)
    {
        UnityEngine.Object returnObj = null;
        if (string.IsNullOrEmpty(resPath))
        {
            returnObj = null;
        }
        else
        {
            // The variant is tried first: with GameType 2, "UI/Main" is looked up as
            // "UI/Main_GameType2". A null result falls through to the plain path below, so a
            // missing variant is not an error.
            if (isLoadWithGameType && GameType!=0)
            {
                returnObj = AssetBundleLoad.Instance.LoadResources(resPath + "_GameType" + GameType, type, ref newFileName);
            }
            if (returnObj == null)
            {
                returnObj = AssetBundleLoad.Instance.LoadResources(resPath, type, ref newFileName);
            }
        }

        return returnObj;
    }

    public static string LuaFormatStr(string str, LuaTable parame)
    {
        if (parame == null)
        {
            return FormatStr(str, null);
        }

        List<string> parameStr = new List<string>();
        // Only the values are kept, in the order the table's ForEach visits them, so the n-th
        // visited value fills placeholder {n}.
        parame.ForEach<int, string>((Key, value) =>
        {
            parameStr.Add(value);
        });

        return FormatStr(str, parameStr.ToArray());
    }

    /// <summary>
    /// 加载lua文件
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <returns></returns>
    public static string LoadLuaFile(string fileName, bool isLoadWithGameType)
    {
        string returnStr = string.Empty;
        // Same variant-then-plain lookup as LoadResource, except that an empty string, not null,
        // marks a miss.
        if (isLoadWithGameType && GameType!=0)
        {
            returnStr = AssetBundleLoad.LoadLuaFile(fileName + "_GameType" + GameType);
        }
        if (string.IsNullOrEmpty(returnStr))
        {
            returnStr = AssetBundleLoad.LoadLuaFile(fileName);
        }
        return returnStr;
    }

    public static void SetLoadAssetGameType(int type)
    {
        GameType = type;
    }

	/// <summary>
	/// 创造一个GameObject对象
	/// </summary>
	/// <param name="prefab"></param>
    public static GameObject NewGameObject(this UnityEngine.Object prefab)
    {
        GameObject newprefab = prefab as GameObject;
        return GameObject.Instantiate(newprefab);
    }

    /// <summary>
    /// 获取系统语言
    /// </summary>
    /// <returns></returns>
    public static string GetSystemLanguage()
    {
        return Application.systemLanguage.ToString();
    }

    /// <summary>
    /// 获取时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetTimeStamp()
    {
        // Both sides of the subtraction are in local time, which gives the seconds since the Unix
        // epoch; the cast drops the fraction.
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        return (long)(DateTime.Now - start).TotalSeconds;
    }

    public static long GetTimeStampMs()
    {
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        return (long)(DateTime.Now - start).TotalMilliseconds;
    }

    public static string ByteToString(byte[] bytes)
    {
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// 获取日期时间
    /// </summary>
    /// <returns></returns>
    public static DateTime GetDate()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// 时间戳转DateTime
    /// </summary>
    /// <returns></returns>
    public static string TimeStampCoveDateTime(long unixTimeStamp)
    {
        // unixTimeStamp is in seconds; by .NET custom format rules, '/' in the pattern prints the
        // current culture's date separator.
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return startTime.AddSeconds(unixTimeStamp).ToString("yyyy/MM/dd HH:mm:ss");
    }

    /// <summary>
    /// 获取md5字符串
    /// </summary>
    /// <returns>The M.</returns>
    /// <param name="resStr">Res string.</param>
    public static string GetMD5(string resStr)
    {
        return Md5Help.Md5Sum(resStr);
    }

    /// <summary>
    /// 添加声音到物体上
    /// </summary>
    /// <returns></returns>
    public static AudioSource AddAudioSource()
    {
        GameObject audiosourceObj = new GameObject("SourceObj");
        audiosourceObj.AddComponent<AudioSource>();
        // The AudioSource sits on a new root GameObject named "SourceObj", which the caller then
        // owns.
        return audiosourceObj.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Converts the vector3.
    /// </summary>
    /// <returns>The vector3.</returns>
    /// <param name="resStr">Res string.</param>
    public static Vector3 GetVector3ByStr(string resStr)
    {
        string[] temVStr = resStr.Split('#');
        // "1#2.5#3" gives (1, 2.5, 3). Parsing follows the current culture, and fewer than three
        // parts throws.
        return new Vector3(float.Parse(temVStr[0]), float.Parse(temVStr[1]), float.Parse(temVStr[2]));
    }

    /// <summary>
    /// Gets the byte.
    /// </summary>
    /// <returns>The byte.</returns>
    /// <param name="str">String.</param>
    public static byte[] GetByte(string str)
    {

        return System.Text.Encoding.UTF8.GetBytes(str);
    }

    /// <summary>
    /// Gets the string array by string.
    /// </summary>
    /// <returns>The string array by string.</returns>
    /// <param name="resStr">Res string.</param>
    public static string[] GetListStringByStr(string resStr)
    {
        return resStr.Split('#');
    }

    /// <summary>
    /// Gets the list int by string.
    /// </summary>
    /// <returns>The list int by string.</returns>
    /// <param name="resStr">Res string.</param>
    public static List<int> GetListIntByStr(string resStr)
    {
        string[] tempStr = resStr.Split('#');
        List<int> listInt = new List<int>();
        for (int i = 0; i < tempStr.Length; i++)
        {
            int temInt = 0;
            // Parts that fail to parse are skipped without error, so "1#a#3" yields [1, 3] and ""
            // yields an empty list.
            if (Int32.TryParse(tempStr[i], out temInt))
            {
                listInt.Add(temInt);
            }
        }
        return listInt;
    }

    /// <summary>
    /// Gets the sqr dis.
    /// </summary>
    /// <returns>The sqr dis.</returns>
    /// <param name="from">From.</param>
    /// <param name="to">To.</param>
    public static float GetSqrDis(Vector3 from, Vector3 to)
    {
        // The squared distance avoids a square root; compare it against squared thresholds.
        return (from - to).sqrMagnitude;
    }

    /// <summary>
    /// 规则xml文件
    /// </summary>
    /// <param name="filePath"></param>
    public static void InitBaseXmlData(string filePath)
    {
        // An existing file is left as it is; only a missing file gets a minimal document with an
        // empty Root element.
        if (!File.Exists(filePath))
        {
            string[] lines = { "<?xml version=\"1.0\" encoding=\"utf-8\"?>", "<Root>", "</Root>" };
            File.WriteAllLines(filePath, lines);
        }
    }

    /// <summary>
    /// 当前场景是指定场景
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    public static bool IsActiveScene(string sceneName)
    {
        return SceneManager.GetActiveScene().name == sceneName;
    }

    /// <summary>
    /// 替换占位字符串
    /// </summary>
    /// <param name="content"></param>
    /// <param name="tempParame"></param>
    /// <returns></returns>
    public static string StringFormat(string content, string tempParame)
    {
        // The parts fill placeholders in order, so content "{0}-{1}" with "a|b" gives "a-b". If
        // there are fewer parts than the placeholders used, string.Format throws.
        object[] parameter = tempParame.Split('|');
        return string.Format(content, parameter);
    }

    /// <summary>
    /// Gets the system info.
    /// </summary>
    /// <returns>The system info.</returns>
    public static string GetSystemInfo()
    {
        int temType = 0;
        // Platform code: 1 for Android, 2 for iPhone, 3 for the Windows editor, 0 for anything
        // else. The result has four '#'-separated fields, such as "1#device#os#id".
        if (Application.platform == RuntimePlatform.WindowsEditor)
            temType = 3;
        else if (Application.platform == RuntimePlatform.Android)
            temType = 1;
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            temType = 2;

        string returnStr = temType.ToString();

        returnStr += "#" + SystemInfo.deviceName;
        returnStr += "#" + SystemInfo.operatingSystem;
        returnStr += "#" + SystemInfo.deviceUniqueIdentifier;
        return returnStr;
    }


    /// <summary>
    /// 获取设备唯一id
    /// </summary>
    /// <returns></returns>
    public static string GetDeviceUniqueIdentifierMd5()
    {
        return Md5Help.Md5Sum(SystemInfo.deviceUniqueIdentifier);
    }

    public static string GetLoginToken(string baseStr = null)
    {

        string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

        // Uses the device identifier unless baseStr is given, appends the fixed suffix, and
        // returns the UTF-8 bytes as Base64 without any hashing.
        string returnStr = (baseStr == null ? deviceUniqueIdentifier : baseStr) + "_dreamhall";

        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(returnStr);
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// 解压缩字符串
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Decompress(string str)
    {
        string dataStr = string.Empty;
        // The input must be Base64 of gzip data; a malformed Base64 string throws FormatException
        // before any decompression. The text encoding comes from the StreamReader defaults.
        byte[] b = Convert.FromBase64String(str);
        Stream stream = new MemoryStream(b);
        using (GZipStream unzip = new GZipStream(stream, CompressionMode.Decompress))
        {
            using (StreamReader reader = new StreamReader(unzip))
            {
                dataStr = reader.ReadToEnd();
            }
        }
        return dataStr;
    }

    // 两点距离计算
    private const double EARTH_RADIUS = 6371004d;
    /// <summary>
    /// 计算两点位置的距离，返回两点的距离，单位 米
    /// </summary>
    /// <param name="lat1"></param>
    /// <param name="lng1"></param>
    /// <param name="lat2"></param>
    /// <param name="lng2"></param>
    /// <returns></returns>
    public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
    {
        double radLat1 = Rad(lat1);
        double radLng1 = Rad(lng1);
        double radLat2 = Rad(lat2);
        double radLng2 = Rad(lng2);
        double a = radLat1 - radLat2;
        double b = radLng1 - radLng2;
        // Haversine formula on a sphere of EARTH_RADIUS metres. For two points one degree of
        // latitude apart on one meridian, a = π/180 ≈ 0.017453, so result ≈ 0.017453 × 6371004 ≈
        // 111195 m.
        double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2))) * EARTH_RADIUS;
        return result;
    }
    private static double Rad(double d)
    {
        // Converts degrees to radians: 180 becomes π.
        return d * Math.PI / 180.0;
    }


    /// <summary>
    /// 截取非emoji颜文字
    /// </summary>
    /// <returns></returns>
    public static string ReturnStrWithoutEmoji(string str){
        // \p{Cs} matches UTF-16 surrogate halves, so every character outside the Basic
        // Multilingual Plane is removed, whether it is an emoji or not.
        return Regex.Replace(str, @"\p{Cs}", "");
    }

	public static string ContainsInvalidSymbol(string str){
		// Removes every occurrence of that one symbol and keeps every other character.
		return str.Replace ("🇫", "");
	}

	public static string ConvertStringToDateTime(string timeStamp)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

		// The seven appended zeros multiply seconds by 10^7, the number of ticks per second. So
		// "60" becomes 600000000 ticks, one minute after the local epoch; non-numeric input
		// throws.
		long lTime = long.Parse(timeStamp + "0000000");
		TimeSpan toNow = new TimeSpan(lTime);
		return dtStart.Add(toNow).ToString("yyyy/MM/dd/ HH:mm");
	}

	public static string GetDateTimeByAdd(string timeStamp,int addDay)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

		long lTime = long.Parse(timeStamp + "0000000");
		TimeSpan toNow = new TimeSpan(lTime);
		// Same seconds-to-ticks conversion as ConvertStringToDateTime, then shifted by addDay
		// days; a negative value moves back.
		DateTime result = dtStart.Add(toNow).AddDays(addDay);
		return result.ToString("yyyy/MM/dd/ HH:mm");
	}

	public static int GetTimeStamp(DateTime dt)
	{
		// Counts from 1970-01-01 08:00:00 with no time-zone conversion. Convert.ToInt32 throws
		// OverflowException once the span goes past the int range.
		DateTime Ori = new DateTime(1970, 1, 1, 8, 0, 0);
		return Convert.ToInt32((dt - Ori).TotalSeconds);
	}

	public static void GetMacAddress()
	{
		System.Net.NetworkInformation.NetworkInterface[] adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
		foreach (System.Net.NetworkInformation.NetworkInterface adapter in adapters)
		{

		}
	}
    #endregion

    public static string FormatStr(this string str, params object[] param)
    {
        string format = str;
        // A null argument array becomes empty, so every placeholder is then replaced with empty
        // text.
        if (param == null)
        {
            param = new object[0];
        }

        for (int i = 0; i < format.Length; i++)
        {
            int findIndex = format.IndexOf("{", i);

            int needReplaceIndex;
            // Matches only "{d}" with one digit; "{10}" and "{a}" stay as they are.
            if (findIndex >= 0 && format.Length >= findIndex + 3 && int.TryParse((format.Substring(findIndex + 1, 1)), out needReplaceIndex) && format.Substring(findIndex + 2, 1) == "}")
            {
                string target = string.Empty;
                // A missing or null argument becomes empty text: "a{0}b{1}" with ["x"] gives
                // "axb".
                if (param.Length > needReplaceIndex && param[needReplaceIndex] != null)
                {
                    target = param[needReplaceIndex].ToString();
                }

                // Replace swaps every copy of the placeholder at once, so "{0}-{0}" with ["ab"]
                // becomes "ab-ab" at the first match.
                format = format.Replace("{" + needReplaceIndex + "}", target);
            }
        }

        return format;
    }

    public static int GetIntPlayerPrefs(string str, int i = 1)
    {
        // A missing key reads as 1 unless another default is passed.
        return PlayerPrefs.GetInt(str, i);
    }

    public static float GetClipLength(Animator animator, string clip)
    {
        // Each missing input returns 0 instead of throwing, so a result of 0 also means the clip
        // was not found.
        if (null == animator || string.IsNullOrEmpty(clip) || null == animator.runtimeAnimatorController)
        {
            return 0f;
        }

        RuntimeAnimatorController ac = animator.runtimeAnimatorController;

        AnimationClip[] tAnimationClips = ac.animationClips;

        if (null == tAnimationClips || tAnimationClips.Length <= 0)
        {
            return 0f;
        }

        AnimationClip tAnimationClip;

        for (int tCounter = 0, tLen = tAnimationClips.Length; tCounter < tLen; tCounter++)
        {
            tAnimationClip = ac.animationClips[tCounter];
            // The first clip whose name matches exactly (case-sensitive) wins; its length is in
            // seconds.
            if (null != tAnimationClip && tAnimationClip.name == clip)
            {
                return tAnimationClip.length;
            }
        }

        return 0f;
    }

    public static int DecodeBitOperation(int num, int index)
    {
        // Returns bit number index of num: 6 (binary 110) gives 1 for index 1 and 0 for index 0.
        return (num >> index) & 1;
    }

    public static void SetParticleRateOverTime(ParticleSystem p, float time)
    {
        ParticleSystem.EmissionModule em = p.emission;
        // Particle modules are structs that write through to their system, so setting the local
        // copy changes p; the value is stored as the emission rate.
        em.rateOverTime = time;
    }

    public static void SetParticleDurationTime(ParticleSystem p, float time)
    {
        ParticleSystem.MainModule mainPaticle = p.main;
        mainPaticle.duration = time;
    }

    public static string SubEmojy(string str)
    {
        string newStr = Regex.Replace(str, @"\p{Cs}", "");
        // Besides surrogate pairs, this also removes U+2702 to U+27B0 in the dingbats block.
        newStr = Regex.Replace(newStr, @"[\u2702-\u27B0]", "");
        return newStr;
    }
}
