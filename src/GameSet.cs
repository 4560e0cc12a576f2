/*
 * Static game settings, filled in by EnterPoint.Awake and exposed to Lua.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class GameSet {
    public static bool IsSinglePlay = true;
    public static bool IsAccountLogin;
    public static int NetWorkType;
    public static bool IsDebug;
}
