/*
 * Exercises the shared helper layer, each test using its own persistent data folder. It covers
 * saved player data, font and resource loading, and Lua file lookup with game-type variants. It
 * also covers string and time formatting, parsing, hashing, emoji filtering, the scene, audio,
 * animation and particle helpers, and the GMTools holder. Tests that switch the load game type
 * rely on the base class setting it back to 0 afterwards. The engine reset between tests gives
 * each test a fresh scene.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Bundle;
using UnityEngine;
using UnityEngine.SceneManagement;
using ValviRia.Game;
using Xunit;

public class CommonToolTests : GameTest
{
    [Fact]
    public void PlayerDataIsSavedToFileAndReadBack()
    {
        // Save is called before PlayerPrefs.json is read, so the file check sees all three values;
        // the file sits in the per-test persistent folder.
        GameDataSet.SaveInt("level", 5);
        GameDataSet.SaveString("name", "ria");
        GameDataSet.SaveFloat("volume", 0.5f);
        GameDataSet.Save();
        Assert.Contains("ria", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
        Assert.Equal(5, GameDataSet.GetInt("level", 0));
        Assert.Equal(0.5f, GameDataSet.GetFloat("volume", 0));
        // A key that was never saved reads as 1 through GetIntPlayerPrefs, not 0.
        Assert.Equal(1, CommonTool.GetIntPlayerPrefs("missing"));
        // After CleanUpGameData the keys are gone, so lookups fall back to the supplied default,
        // here "none".
        GameDataSet.CleanUpGameData();
        Assert.False(GameDataSet.HasKey("level"));
        Assert.Equal("none", GameDataSet.GetString("name", "none"));
    }

    [Fact]
    public void FontsAreLoadedByNameAndCached()
    {
        Font font = FontHelp.Instance.GetFontByName("English");
        Assert.Equal("English", font.name);
        // The second call returns the same reference, so the font is cached; an unknown name gives
        // null on a repeated call as well.
        Assert.Same(font, FontHelp.Instance.GetFontByName("English"));
        Assert.Null(FontHelp.Instance.GetFontByName("Missing"));
        Assert.Null(FontHelp.Instance.GetFontByName("Missing"));
    }

    [Fact]
    public void ResourceLoadFallsBackToPlainPathAndMakesAGameObject()
    {
        // With game type 2 set, the loaded out argument reports the path actually used, here the
        // plain path with no variant suffix.
        CommonTool.SetLoadAssetGameType(2);
        string loaded = null;
        UnityEngine.Object prefab = CommonTool.LoadResource("CommonPrefab/UICanvas", "prefab", true, ref loaded);
        Assert.Equal("CommonPrefab/UICanvas", loaded);
        // NewGameObject instantiates the prefab, which gets Unity's usual "(Clone)" name and
        // carries a MidlePanelRoot child.
        GameObject canvas = prefab.NewGameObject();
        Assert.Equal("UICanvas(Clone)", canvas.name);
        Assert.NotNull(GameObject.Find("UICanvas(Clone)/MidlePanelRoot"));
        // An empty name yields null.
        Assert.Null(CommonTool.LoadResource("", "prefab"));
    }

    [Fact]
    public void LuaFileTakesGameTypeVariantFirstUnlessEmpty()
    {
        // Files are written under the persistent folder as an asset update leaves them; B's
        // variant is empty so the fallback can be tested.
        WriteLuaFile("Test/A", "return 'plain'");
        WriteLuaFile("Test/A_GameType2", "return 'variant'");
        WriteLuaFile("Test/B", "return 'plain'");
        WriteLuaFile("Test/B_GameType2", "");
        CommonTool.SetLoadAssetGameType(2);
        // With the second argument true the _GameType2 file wins, and with false the plain file is
        // read; an empty variant falls back to the plain file, so Test/B returns "return 'plain'".
        Assert.Equal("return 'variant'", CommonTool.LoadLuaFile("Test/A", true));
        Assert.Equal("return 'plain'", CommonTool.LoadLuaFile("Test/A", false));
        Assert.Equal("return 'plain'", CommonTool.LoadLuaFile("Test/B", true));
        // A path with no written file still yields the UIManager script text, while an unknown
        // path returns an empty string rather than null or an exception.
        Assert.StartsWith("-- UIManager", CommonTool.LoadLuaFile("ValviRia/GameResources/LuaFile/UIManager/UIManager", true));
        Assert.Equal("", CommonTool.LoadLuaFile("Test/None", true));
    }

    [Fact]
    public void FormatStrAndStringFormatFillPlaceholders()
    {
        // Missing arguments become empty, so "{0}/{1}" with one value gives "a/", yet "{10}" stays
        // literal in "x x {10}".
        Assert.Equal("a/", "{0}/{1}".FormatStr("a"));
        Assert.Equal("x x {10}", "{0} {0} {10}".FormatStr("x"));
        // StringFormat splits its argument string on '|', so "a|b" fills {0} and {1}; asking for
        // {2} with only two parts throws FormatException.
        Assert.Equal("a-b", CommonTool.StringFormat("{0}-{1}", "a|b"));
        Assert.Throws<FormatException>(() => CommonTool.StringFormat("{2}", "a|b"));
    }

    [Fact]
    public void TimeHelpersConvertStampsAndDates()
    {
        // Stamps are compared with two seconds of slack because the clock moves between calls; the
        // millisecond stamp is divided by 1000 first.
        Assert.InRange(CommonTool.GetTimeStamp() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
        Assert.InRange(CommonTool.GetTimeStampMs() / 1000 - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
        // epoch is the Unix epoch in local time, so the expected strings follow the machine's time
        // zone.
        DateTime epoch = DateTime.SpecifyKind(new DateTime(1970, 1, 1), DateTimeKind.Utc).ToLocalTime();
        Assert.Equal(epoch.AddSeconds(90).ToString("yyyy/MM/dd HH:mm:ss"), CommonTool.TimeStampCoveDateTime(90));
        // ConvertStringToDateTime reads its string as seconds, so "60" is the epoch plus one
        // minute in the "yyyy/MM/dd/ HH:mm" pattern; GetDateTimeByAdd adds its second argument in
        // days, so -1 gives the day before the epoch.
        Assert.Equal(epoch.AddMinutes(1).ToString("yyyy/MM/dd/ HH:mm"), CommonTool.ConvertStringToDateTime("60"));
        Assert.Equal(epoch.AddDays(-1).ToString("yyyy/MM/dd/ HH:mm"), CommonTool.GetDateTimeByAdd("0", -1));
        // The expected 10 means 1970-01-01 08:00:10 is read as eight hours ahead of UTC: 08:00:10
        // minus 08:00:00 leaves 10 seconds.
        Assert.Equal(10, CommonTool.GetTimeStamp(new DateTime(1970, 1, 1, 8, 0, 10)));
        Assert.InRange((CommonTool.GetDate() - DateTime.Now).TotalSeconds, -2, 2);
    }

    [Fact]
    public void StringsParseToVectorsListsAndBits()
    {
        Assert.Equal(new Vector3(1.5f, 0, 2), CommonTool.GetVector3ByStr("1.5#0#2"));
        Assert.Equal(new[] { "a", "b" }, CommonTool.GetListStringByStr("a#b"));
        // Pieces that are not integers are dropped, so "1#a#3" gives 1 and 3, and an empty string
        // gives an empty list.
        Assert.Equal(new[] { 1, 3 }, CommonTool.GetListIntByStr("1#a#3"));
        Assert.Empty(CommonTool.GetListIntByStr(""));
        // GetByte and ByteToString round-trip non-ASCII text unchanged.
        Assert.Equal("主城", CommonTool.ByteToString(CommonTool.GetByte("主城")));
        // GetSqrDis skips the square root: from (3,4,0) to the origin it is 9 + 16 = 25.
        Assert.Equal(25f, CommonTool.GetSqrDis(new Vector3(3, 4, 0), Vector3.zero));
        // DecodeBitOperation reads a zero-based bit: 5 is binary 101, so bit 2 is 1 and bit 1 is
        // 0.
        Assert.Equal(1, CommonTool.DecodeBitOperation(5, 2));
        Assert.Equal(0, CommonTool.DecodeBitOperation(5, 1));
    }

    [Fact]
    public void DeviceIdentityIsHashedAndEncoded()
    {
        // The first value is the standard MD5 digest of "abc" in lowercase hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CommonTool.GetMD5("abc"));
        Assert.Equal(CommonTool.GetMD5(SystemInfo.deviceUniqueIdentifier), CommonTool.GetDeviceUniqueIdentifierMd5());
        // The login token is the Base64 of the UTF-8 bytes of the id with a fixed suffix appended;
        // the overload with no argument uses the device identifier.
        Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("x_dreamhall")), CommonTool.GetLoginToken("x"));
        Assert.Equal(CommonTool.GetLoginToken(SystemInfo.deviceUniqueIdentifier), CommonTool.GetLoginToken());
        Assert.Equal(Application.systemLanguage.ToString(), CommonTool.GetSystemLanguage());
        // GetSystemInfo joins a platform code, the device name, the operating system and the
        // device id with '#'; the test host gives code 0.
        Assert.Equal("0#" + SystemInfo.deviceName + "#" + SystemInfo.operatingSystem + "#" + SystemInfo.deviceUniqueIdentifier, CommonTool.GetSystemInfo());
        RuntimePlatform platform = Application.platform;
        // Application.platform is writable here, so the test switches it to read the Android code
        // 1 and the editor code 3, then restores it for later tests.
        Application.platform = RuntimePlatform.Android;
        Assert.StartsWith("1#", CommonTool.GetSystemInfo());
        Application.platform = RuntimePlatform.WindowsEditor;
        Assert.StartsWith("3#", CommonTool.GetSystemInfo());
        Application.platform = platform;
    }

    [Fact]
    public void DecompressReadsBase64Gzip()
    {
        // The gzip stream is disposed before ToArray so that its trailer is flushed into the
        // buffer; Decompress takes the Base64 of those bytes.
        MemoryStream zipped = new MemoryStream();
        using (GZipStream gzip = new GZipStream(zipped, CompressionMode.Compress))
            gzip.Write(Encoding.UTF8.GetBytes("登录 ok"));
        Assert.Equal("登录 ok", CommonTool.Decompress(Convert.ToBase64String(zipped.ToArray())));
        // Input that is not Base64 raises FormatException rather than returning text.
        Assert.Throws<FormatException>(() => CommonTool.Decompress("not base64!"));
    }

    [Fact]
    public void DistanceOfOneDegreeOfLatitude()
    {
        // About 111,195 m is one degree of arc on a sphere of radius 6,371 km: 6,371,000 × π / 180
        // ≈ 111,194.9.
        Assert.InRange(CommonTool.GetDistance(0, 0, 1, 0), 111194, 111196);
    }

    [Fact]
    public void EmojiAndSymbolsAreStripped()
    {
        // ReturnStrWithoutEmoji removes the face emoji but keeps the airplane symbol, SubEmojy
        // removes both, and ContainsInvalidSymbol drops the regional-indicator character before
        // "x".
        Assert.Equal("ab✈", CommonTool.ReturnStrWithoutEmoji("a😀b✈"));
        Assert.Equal("ab", CommonTool.SubEmojy("a😀b✈"));
        Assert.Equal("x", CommonTool.ContainsInvalidSymbol("🇫x"));
    }

    [Fact]
    public void BaseXmlFileIsCreatedOnlyWhenMissing()
    {
        string path = Path.Combine(Application.persistentDataPath, "base.xml");
        // The first call creates the file with a Root element; after the file is overwritten, a
        // second call leaves it as written.
        CommonTool.InitBaseXmlData(path);
        Assert.Contains("<Root>", File.ReadAllText(path));
        File.WriteAllText(path, "<Root><A/></Root>");
        CommonTool.InitBaseXmlData(path);
        Assert.Equal("<Root><A/></Root>", File.ReadAllText(path));
    }

    [Fact]
    public void ActiveSceneIsChecked()
    {
        // The loaded scene is active right away, so IsActiveScene can be checked on the next line.
        SceneManager.LoadScene("Battle");
        Assert.True(CommonTool.IsActiveScene("Battle"));
        Assert.False(CommonTool.IsActiveScene("LoginScenes"));
    }

    [Fact]
    public void AudioClipAndParticleHelpers()
    {
        // AddAudioSource puts the source on a new object named SourceObj.
        AudioSource source = CommonTool.AddAudioSource();
        Assert.Equal("SourceObj", source.gameObject.name);
        Animator animator = new GameObject("hero").AddComponent<Animator>();
        // GetClipLength gives 0 when the animator has no controller, when the clip name is absent
        // and when the animator is null; otherwise it gives the named clip's length.
        Assert.Equal(0f, CommonTool.GetClipLength(animator, "Att"));
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "Idle", length = 1 }, new AnimationClip { name = "Att", length = 0.8f } } };
        Assert.Equal(0.8f, CommonTool.GetClipLength(animator, "Att"));
        Assert.Equal(0f, CommonTool.GetClipLength(animator, "Win"));
        Assert.Equal(0f, CommonTool.GetClipLength(null, "Att"));
        ParticleSystem particle = new GameObject("fx").AddComponent<ParticleSystem>();
        // Rate and duration set through the helpers are read back from the emission and main
        // modules.
        CommonTool.SetParticleRateOverTime(particle, 30);
        CommonTool.SetParticleDurationTime(particle, 2);
        Assert.Equal(30f, particle.emission.rateOverTime);
        Assert.Equal(2f, particle.main.duration);
    }

    [Fact]
    public void GMToolsIsOnePersistentHolder()
    {
        GMTools tools = GMTools.Instance;
        // Instance returns one object, which Lua also reaches as CS.GMTools.Instance.
        Assert.Same(tools, GMTools.Instance);
        Assert.Equal("GMTools", tools.gameObject.name);
        Assert.Same(tools, Lua("return CS.GMTools.Instance")[0]);
        ((InstanceInterFace)tools).CleanUpData();
        // Only after CleanUpData and an engine reset does Instance build a new holder.
        Engine.Reset();
        Assert.NotSame(tools, GMTools.Instance);
    }
}
