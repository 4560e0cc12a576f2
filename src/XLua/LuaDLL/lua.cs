/*
 * Lua function signature: takes the state pointer and returns the pushed result count.
 */
using System;


namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

}
