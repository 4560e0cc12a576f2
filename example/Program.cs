// The host's part of starting the game, what Unity does with the first scene: create the
// EnterPoint object with the scene's values, wake it, and run frames until start-up is over.
// Usage: dotnet run --project example -- [内网|外网测试服|外网正式服|syvanex] [--single] [--no-account] [--no-debug]
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using ValviRia.Game;

static class Program
{
    static int Main(string[] args)
    {
        GameObject enterObj = new GameObject("EnterPoint");
        enterObj.SetActive(false);
        EnterPoint enterPoint = enterObj.AddComponent<EnterPoint>();
        string netWork = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "内网";
        enterPoint.netWorkType = Enum.Parse<EnterPoint.NetWorkType>(netWork);
        enterPoint.IsSinglePlay = args.Contains("--single");
        enterPoint.IsAccountLogin = !args.Contains("--no-account");
        enterPoint.IsDebug = !args.Contains("--no-debug");
        enterObj.SetActive(true);

        // Frames of 1/30 s until the login scene opens, for 15 s at the most.
        DateTime end = DateTime.Now.AddSeconds(15);
        while (!GameSet.IsSinglePlay && SceneManager.GetActiveScene().name != "LoginScenes" && DateTime.Now < end)
        {
            Engine.RunFrame(1f / 30);
            Thread.Sleep(10);
        }

        GameObject canvas = GameObject.Find("UICanvas(Clone)");
        Console.WriteLine("network: " + netWork + ", single play: " + GameSet.IsSinglePlay);
        Console.WriteLine("active scene: " + SceneManager.GetActiveScene().name + ", game ID: " + Bundle.AssetBundleLoad.GameID);
        if (canvas != null)
        {
            LuaComponent[] luaComponents = canvas.GetComponentsInChildren<LuaComponent>();
            Console.WriteLine("Lua components on the canvas: " + luaComponents.Length);
            if (luaComponents.Length > 0)
                Console.WriteLine("UIManager's AssetVersion: " + luaComponents[0].LuaModule.Get<string>("AssetVersion"));
        }
        Console.WriteLine("log: " + System.IO.Path.Combine(Application.persistentDataPath, ApplicationLog.LogFileName));
        return GameSet.IsSinglePlay || SceneManager.GetActiveScene().name == "LoginScenes" ? 0 : 1;
    }
}
