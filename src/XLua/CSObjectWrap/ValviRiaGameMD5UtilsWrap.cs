/*
 * Exposes the C# MD5Utils class to Lua scripts through xLua. __Register finds the translator for
 * the Lua state and registers no instance members. It installs __CreateInstance as the constructor
 * and adds two static functions, EncodeText and EncodeFile. Each wrapper reads its argument from
 * the Lua stack, calls the C# method, and pushes the result back. Any C# exception becomes a Lua
 * error carrying the exception text.
 */
using System;
using XLua;


namespace XLua.CSObjectWrap
{
    public class ValviRiaGameMD5UtilsWrap
    {
        public ValviRiaGameMD5UtilsWrap(
        ) {
        }
        public static void __Register(
            System.IntPtr L
        ) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ValviRia.Game.MD5Utils);
            // All instance-member counts are zero, so Lua instances of this class carry no methods
            // or fields of their own.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, (XLua.LuaDLL.lua_CSFunction)__CreateInstance, 3, 0, 0);
            Utils.RegisterFunc(L, -4, "EncodeText", (XLua.LuaDLL.lua_CSFunction)_m_EncodeText_xlua_st_);
            Utils.RegisterFunc(L, -4, "EncodeFile", (XLua.LuaDLL.lua_CSFunction)_m_EncodeFile_xlua_st_);
            Utils.EndClassRegister(type, L, translator);
        }
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(
            System.IntPtr L
        ) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // An instance is built only when the Lua stack holds exactly one value; any other
                // count falls through to the invalid-arguments error below.
                if (XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    ValviRia.Game.MD5Utils instance = new ValviRia.Game.MD5Utils();
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (System.Exception e) {
                return XLua.LuaDLL.Lua.luaL_error(L, ("c# exception:" + e));
            }
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to ValviRia.Game.MD5Utils constructor!");
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_EncodeText_xlua_st_(
            System.IntPtr L
        ) {
            try {
                
                    // Reads the first Lua argument as a string; returning 1 tells Lua that one
                    // value, the hash string, was pushed.
                    string text = XLua.LuaDLL.Lua.lua_tostring(L, 1);
                    string hash = ValviRia.Game.MD5Utils.EncodeText(text);
                    XLua.LuaDLL.Lua.lua_pushstring(L, hash);
                    return 1;
                
            }
            catch(System.Exception e) {
                return XLua.LuaDLL.Lua.luaL_error(L, ("c# exception:" + e));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_EncodeFile_xlua_st_(
            System.IntPtr L
        ) {
            try {
                
                    // Same steps as EncodeText, except the argument is a file path passed to
                    // EncodeFile.
                    string path = XLua.LuaDLL.Lua.lua_tostring(L, 1);
                    string hash = ValviRia.Game.MD5Utils.EncodeFile(path);
                    XLua.LuaDLL.Lua.lua_pushstring(L, hash);
                    return 1;
                
            }
            catch(System.Exception e) {
                return XLua.LuaDLL.Lua.luaL_error(L, ("c# exception:" + e));
            }
        }
        
    }
}
