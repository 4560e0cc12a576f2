using UnityEngine;
using XLua;

/// <summary>
/// Runs a Lua file for a GameObject: the file's functions and variables land in LuaModule, which
/// still reads the globals.
/// </summary>
public class LuaComponent : MonoBehaviour
{
    public LuaTable LuaModule { get; private set; }

    public static LuaComponent AddLuaComponent(GameObject go, string luaFile)
    {
        return AddLuaComponent<LuaComponent>(go, luaFile);
    }

    /// <summary>
    /// Adds a T and runs its Lua file at once.
    /// </summary>
    public static T AddLuaComponent<T>(GameObject go, string luaFile) where T : LuaComponent
    {
        T component = go.AddComponent<T>();
        component.RunLuaFile(luaFile);
        return component;
    }

    protected virtual void RunLuaFile(string luaFile)
    {
        LuaEnv luaEnv = LuaManager.Instance.LuaEnv;
        LuaModule = luaEnv.NewTable();
        LuaTable meta = luaEnv.NewTable();
        meta.Set("__index", luaEnv.Global);
        LuaModule.SetMetaTable(meta);
        luaEnv.DoString(CommonTool.LoadLuaFile(luaFile, true), luaFile, LuaModule);
    }
}
