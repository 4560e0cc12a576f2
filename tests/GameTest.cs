using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XLua;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, with a persistent data folder of its own and the log caught.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("valviria").FullName;
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string condition, string stackTrace, LogType type) { Log.Add(condition); }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        CommonTool.SetLoadAssetGameType(0);
        Engine.Reset();
    }

    protected static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame(deltaTime);
    }

    protected static object[] Lua(string chunk) { return LuaManager.Instance.DoString(chunk, "test"); }

    // A Lua file as the asset update leaves it, under the persistent data folder.
    protected static void WriteLuaFile(string name, string text)
    {
        string path = Path.Combine(Application.persistentDataPath, name + ".lua");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }
}
