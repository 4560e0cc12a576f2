/*
 * Checks the C#–Lua boundary in several places. A scroll cell passes its data to its Lua script,
 * and a Lua table supplies string format arguments. The MD5 helpers are called through Lua, pause
 * handlers are set from Lua, and map move settings are loaded from the Lua config.
 */
using System.IO;
using UnityEngine;
using ValviRia.Game;
using XLua;
using Xunit;

public class LuaTests : GameTest
{
    [Fact]
    public void ScrollCellHandsIndexDataAndParentToItsScript()
    {
        // The script names its entry point ConfiureCellData; it copies its three arguments into a
        // global table.
        WriteLuaFile("Test/Cell", "function ConfiureCellData(index, data, parent) got = { index, data, parent.name } end");
        ScrollCell cell = LuaComponent.AddLuaComponent<ScrollCell>(new GameObject("cell"), "Test/Cell");
        LuaTable parent = (LuaTable)Lua("return { name = 'bag' }")[0];
        // init alone does not call the script; assigning DataObject does, passing the index 3 and
        // the parent from init together with the new data.
        cell.init(null, "sword", 3, parent);
        Assert.Null(cell.LuaModule.Get<LuaTable>("got"));
        cell.DataObject = "shield";
        LuaTable got = cell.LuaModule.Get<LuaTable>("got");
        int index;
        string data, parentName;
        got.Get(1, out index);
        got.Get(2, out data);
        got.Get(3, out parentName);
        Assert.Equal((3, "shield", "bag"), (index, data, parentName));
    }

    [Fact]
    public void LuaFormatStrTakesALuaTable()
    {
        // Table items fill the placeholders in order; a nil table turns "x{0}" into "x".
        Assert.Equal("Lv.7 Ria", Lua("return CS.CommonTool.LuaFormatStr('Lv.{0} {1}', { 7, 'Ria' })")[0]);
        Assert.Equal("x", Lua("return CS.CommonTool.LuaFormatStr('x{0}', nil)")[0]);
    }

    [Fact]
    public void Md5FromLuaGoesThroughTheGeneratedWrap()
    {
        string file = Path.Combine(Application.persistentDataPath, "a.txt");
        File.WriteAllText(file, "abc");
        // A number passed to EncodeText is hashed as its text "12"; M() builds an instance, while
        // M(1) fails under pcall with the constructor error as the second result.
        object[] r = Lua("local M = CS.ValviRia.Game.MD5Utils\n"
            + "return M.EncodeText('abc'), M.EncodeFile('" + file + "'), M.EncodeText(12), M() ~= nil, pcall(function() return M(1) end)");
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", r[0]);
        // Hashing a file that holds "abc" gives the same digest as hashing the text.
        Assert.Equal(r[0], r[1]);
        Assert.Equal(CommonTool.GetMD5("12"), r[2]);
        Assert.Equal(true, r[3]);
        Assert.Equal(false, r[4]);
        Assert.Contains("invalid arguments to ValviRia.Game.MD5Utils constructor!", (string)r[5]);
    }

    [Fact]
    public void GamePauseCallsLuaHandlers()
    {
        // The handlers assigned from Lua are the ones that SendMessage triggers.
        Lua("local p = CS.ValviRia.Game.GamePause.Get()\n"
            + "p.onPause = function() state = 'paused' end\n"
            + "p.onResume = function() state = 'resumed' end");
        GamePause.Get().gameObject.SendMessage("OnApplicationPause", true);
        Assert.Equal("paused", Lua("return state")[0]);
        GamePause.Get().gameObject.SendMessage("OnApplicationPause", false);
        Assert.Equal("resumed", Lua("return state")[0]);
    }

    [Fact]
    public void MapMoveConfigIsReadFromTheLuaConfig()
    {
        MapMoveConfig config = BaseMonoInstance<ConfigManager>.Instance.MapMoveConfigDic[1];
        Assert.Equal(new[] { 1, -10, 10, 5 }, new[] { config.ID, config.mapLeft, config.mapRight, config.cameraSpeed });
        // The record with ID 1 has bounds -10 and 10 and speed 5; after CleanUpData the same
        // values are read again through ConfigManager.Instance.
        BaseMonoInstance<ConfigManager>.Instance.CleanUpData();
        Assert.Equal(-10, ConfigManager.Instance.MapMoveConfigDic[1].mapLeft);
    }
}
