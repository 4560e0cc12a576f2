// Stand-in for the xLua parts that generated wraps and marked types use (xLua is not here):
// the attributes, ObjectTranslator, Utils' registration and LuaDLL.Lua's stack calls, all working
// on the stand-in's state (LuaEnv) and the call frame of the wrap function being run.
using System;
using MoonSharp.Interpreter;

namespace XLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No) { }
    }

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Delegate)]
    public class CSharpCallLuaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public class ObjectTranslator
    {
        readonly LuaEnv env;

        internal ObjectTranslator(LuaEnv env) { this.env = env; }

        public void Push(IntPtr L, object o) { LuaDLL.Lua.Results(L).Add(DynValue.FromObject(env.script, o)); }
    }

    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

        public ObjectTranslator Find(IntPtr L) { return LuaEnv.Of(L).translator; }
    }

    public static class Utils
    {
        // Instances of the type reach Lua through MoonSharp's descriptor of its public members.
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id)
        {
            UserData.RegisterType(type);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer, LuaDLL.lua_CSFunction csNewIndexer, Type base_type, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            // Nothing is left to close: the descriptor registered at Begin serves the instances.
        }

        // The class table: calling it runs creator with the table as argument 1.
        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            LuaEnv env = LuaEnv.Of(L);
            env.registeringClass = new Table(env.script);
            env.registeringClass.MetaTable = new Table(env.script);
            env.registeringClass.MetaTable["__call"] = env.Callback(creator);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            LuaEnv env = LuaEnv.Of(L);
            env.registeringClass[name] = env.Callback(func);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            LuaEnv env = LuaEnv.Of(L);
            env.classTables[type] = env.registeringClass;
            env.registeringClass = null;
        }
    }
}

namespace XLua.LuaDLL
{
    public static class Lua
    {
        internal static System.Collections.Generic.List<DynValue> Results(IntPtr L) { return LuaEnv.Of(L).frames.Peek().Results; }

        public static int lua_gettop(IntPtr L) { return LuaEnv.Of(L).frames.Peek().Args.Length; }

        // Strings and numbers give their text, anything else null, as in Lua.
        public static string lua_tostring(IntPtr L, int index)
        {
            DynValue[] args = LuaEnv.Of(L).frames.Peek().Args;
            DynValue v = index <= args.Length ? args[index - 1] : DynValue.Nil;
            return v.Type == DataType.String || v.Type == DataType.Number ? v.CastToString() : null;
        }

        public static void lua_pushstring(IntPtr L, string str) { Results(L).Add(str == null ? DynValue.Nil : DynValue.NewString(str)); }

        public static int luaL_error(IntPtr L, string message) { throw new ScriptRuntimeException(message); }
    }
}
