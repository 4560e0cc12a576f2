/*
 * Lets C# invoke Lua functions, with or without a GameObject argument.
 */
using UnityEngine;

namespace ValviRia.Game
{
    [XLua.CSharpCallLua]
    public delegate void GoLuaCallDelegate(GameObject go);

    [XLua.CSharpCallLua]
    public delegate void VoidLuaCallDelegate();
}
