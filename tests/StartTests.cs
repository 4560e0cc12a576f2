/*
 * Runs the game's start-up against a local asset server. EnterPoint is configured while inactive,
 * frames run until the login scene loads, and then the Lua components, logs, log file and settings
 * are checked for each network type. AssetServer is a class fixture, so one server serves every
 * test in StartTests and is shut down after them. The asset update tests call AssetUpdateUI
 * directly, with an unreachable first URL, to show fallback, the skipping of unchanged files and
 * the case with no server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Bundle;
using UnityEngine;
using UnityEngine.SceneManagement;
using ValviRia.Game;
using Xunit;

// The asset server stand-in, started by its script unless it already runs.
public sealed class AssetServer : IDisposable
{
    /// <summary>
    /// Requests go to this address, and Listening probes the same port, 8710.
    /// </summary>
    public const string Url = "http://127.0.0.1:8710/";
    readonly Process process;

    /// <summary>
    /// If something already listens, no process is started and Dispose does nothing. Otherwise the
    /// constructor walks up from the test binary's folder to the one holding stubs and runs the
    /// start script through bash with stderr discarded; exec replaces the shell, and $0 is the
    /// script path. It then waits up to 100 × 100 ms for the port to open.
    /// </summary>
    public AssetServer()
    {
        if (Listening()) return;
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root);
        process = Process.Start("bash", new[] { "-c", "exec \"$0\" 2>/dev/null", Path.Combine(root, "stubs/AssetServer/start.sh") });
        for (int i = 0; i < 100 && !Listening(); i++) Thread.Sleep(100);
    }

    static bool Listening()
    {
        // A successful connection means the port is open; the client is closed at once.
        try { using (new TcpClient("127.0.0.1", 8710)) return true; }
        catch (SocketException) { return false; }
    }

    /// <summary>
    /// Kill(true) ends the whole process tree.
    /// </summary>
    public void Dispose() { process?.Kill(true); }
}

public class StartTests : GameTest, IClassFixture<AssetServer>
{
    static void Start(EnterPoint.NetWorkType netWorkType, bool isSinglePlay = false)
    {
        // The object stays inactive while its fields are set, so EnterPoint's start-up code sees
        // them when the object is activated.
        GameObject go = new GameObject("EnterPoint");
        go.SetActive(false);
        EnterPoint enterPoint = go.AddComponent<EnterPoint>();
        enterPoint.netWorkType = netWorkType;
        enterPoint.IsSinglePlay = isSinglePlay;
        go.SetActive(true);
    }

    static void RunUntil(Func<bool> done)
    {
        // Runs up to 500 frames of 0.03 s, sleeping 10 ms after each so background downloads can
        // progress; it returns early once done holds, and callers check the outcome themselves.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.RunFrame(0.03f);
            Thread.Sleep(10);
        }
    }

    static LuaComponent[] StartToLogin(EnterPoint.NetWorkType netWorkType)
    {
        Start(netWorkType);
        RunUntil(() => SceneManager.GetActiveScene().name == "LoginScenes");
        return GameObject.Find("UICanvas(Clone)").GetComponentsInChildren<LuaComponent>();
    }

    [Fact]
    public void StartUpUpdatesAssetsAndOpensTheLoginScene()
    {
        // The internal network choice yields game id 101 and two Lua components, one with asset
        // version "inner" and one with a sound source. It also puts an inner/ URL in the log, its
        // text in the log file, and sets NetWorkType to 3.
        LuaComponent[] lua = StartToLogin(EnterPoint.NetWorkType.内网);
        Assert.Equal(101, AssetBundleLoad.GameID);
        Assert.Equal(2, lua.Length);
        Assert.Equal("inner", lua[0].LuaModule.Get<string>("AssetVersion"));
        Assert.NotNull(lua[1].LuaModule.Get<AudioSource>("SoundSource"));
        Assert.NotNull(GameObject.Find("UICanvas(Clone)/AssetUpdateUI"));
        Assert.Contains("检查资源 " + AssetServer.Url + "inner/", Log);
        Assert.Contains("连接内网", File.ReadAllText(Path.Combine(Application.persistentDataPath, ApplicationLog.LogFileName)));
        Assert.Equal(3, GameSet.NetWorkType);
    }

    [Theory]
    [InlineData(EnterPoint.NetWorkType.外网测试服, "dev")]
    [InlineData(EnterPoint.NetWorkType.外网正式服, "release")]
    public void OuterNetworksTakeDevOrRelease(EnterPoint.NetWorkType netWorkType, string folder)
    {
        LuaComponent[] lua = StartToLogin(netWorkType);
        // The test server reads from the dev folder and the release server from the release
        // folder.
        Assert.Contains("检查资源 " + AssetServer.Url + folder + "/", Log);
        Assert.Equal(folder, lua[0].LuaModule.Get<string>("AssetVersion"));
    }

    [Fact]
    public void SinglePlayStopsBeforeTheCanvas()
    {
        // Single play sets IsSinglePlay and creates no canvas; ShowUserPath opens the persistent
        // data folder.
        Start(EnterPoint.NetWorkType.syvanex, true);
        Frames(3);
        Assert.True(GameSet.IsSinglePlay);
        Assert.Null(GameObject.Find("UICanvas(Clone)"));
        GameObject.Find("EnterPoint").SendMessage("ShowUserPath");
        Assert.Equal(Application.persistentDataPath, Application.OpenedURLs.Last());
    }

    [Fact]
    public void AssetUpdateBringsOnlyChangedFilesFromTheFirstServerAnswering()
    {
        AssetUpdateUI update = new GameObject("update").AddComponent<AssetUpdateUI>();
        int completed = 0;
        // Nothing listens on port 1, so the second URL serves the files; a second run with the
        // same files completes without any update log line.
        List<string> urls = new List<string> { "http://127.0.0.1:1/", AssetServer.Url + "dev/" };
        update.BeginCheckAsset(false, urls, () => completed++);
        RunUntil(() => completed == 1);
        string file = Path.Combine(Application.persistentDataPath, "ValviRia/GameResources/LuaFile/UIManager/UIManager.lua");
        Assert.Contains("AssetVersion = \"dev\"", File.ReadAllText(file));
        Log.Clear();
        update.BeginCheckAsset(false, urls, () => completed++);
        RunUntil(() => completed == 2);
        Assert.Equal(2, completed);
        Assert.DoesNotContain(Log, line => line.StartsWith("更新资源"));
    }

    [Fact]
    public void AssetUpdateWithNoServerDoesNotComplete()
    {
        bool completed = false;
        // With only the unreachable URL, the no-server message is logged and the completion
        // callback never runs.
        new GameObject("update").AddComponent<AssetUpdateUI>().BeginCheckAsset(true, new List<string> { "http://127.0.0.1:1/" }, () => completed = true);
        RunUntil(() => Log.Contains("没有可用的资源服务器"));
        Assert.Contains("没有可用的资源服务器", Log);
        Assert.False(completed);
    }
}
