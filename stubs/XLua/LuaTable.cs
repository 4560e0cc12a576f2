// Stand-in for xLua's LuaTable and LuaFunction (xLua is not here), over MoonSharp's Table and closures.
using System;
using System.Linq;
using System.Reflection;
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaTable
    {
        internal readonly Table table;

        internal LuaTable(Table table) { this.table = table; }

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            value = (TValue)LuaEnv.ToCs(table.Get(DynValue.FromObject(table.OwnerScript, key)), typeof(TValue));
        }

        public TValue Get<TValue>(string key)
        {
            TValue value;
            Get(key, out value);
            return value;
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            table.Set(DynValue.FromObject(table.OwnerScript, key), DynValue.FromObject(table.OwnerScript, value));
        }

        public void SetMetaTable(LuaTable metaTable) { table.MetaTable = metaTable.table; }

        // Pairs whose key or value does not convert to the asked types are passed over.
        public void ForEach<TKey, TValue>(Action<TKey, TValue> action)
        {
            foreach (TablePair pair in table.Pairs.ToList())
            {
                object key, value;
                try
                {
                    key = LuaEnv.ToCs(pair.Key, typeof(TKey));
                    value = LuaEnv.ToCs(pair.Value, typeof(TValue));
                }
                catch (ScriptRuntimeException) { continue; }
                action((TKey)key, (TValue)value);
            }
        }
    }

    public class LuaFunction
    {
        internal readonly DynValue function;

        internal LuaFunction(DynValue function) { this.function = function; }

        public object[] Call(params object[] args)
        {
            Script script = function.Function.OwnerScript;
            DynValue[] luaArgs = (args ?? new object[0]).Select(a => DynValue.FromObject(script, a)).ToArray();
            return LuaEnv.ToResults(script.Call(function, luaArgs));
        }
    }

    // A [CSharpCallLua] interface over a Lua table: each property reads and writes the field of its name.
    public class LuaTableProxy : DispatchProxy
    {
        LuaTable target;

        internal static object Create(Type interfaceType, LuaTable table)
        {
            object proxy = DispatchProxy.Create(interfaceType, typeof(LuaTableProxy));
            ((LuaTableProxy)proxy).target = table;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // Any call not starting with get_ is taken as a setter of the name past its first four
            // letters, so interface methods are not run as Lua functions the way xLua's bridge
            // runs them.
            string field = method.Name.Substring(4);
            if (method.Name.StartsWith("get_"))
                return LuaEnv.ToCs(target.table.Get(field), method.ReturnType);
            target.table.Set(field, DynValue.FromObject(target.table.OwnerScript, args[0]));
            return null;
        }
    }
}
