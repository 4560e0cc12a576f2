/*
 * Declares a tween callback Lua can supply, plus enums for curve shape and loop behaviour.
 */
using UnityEngine;

[XLua.CSharpCallLua]
public delegate void TweenCallbackDelegate();

[XLua.LuaCallCSharp]
public enum TweenType //曲线形状
{
    Line,
    EasyIn,
    EasyOut,
    EasyInOut,
    OutBack,
    ScaleBack,
}

[XLua.LuaCallCSharp]
public enum TweenLoopType //循环类型
{
    Once,
    Loop,
    PingPong,
}
