// Stand-in for xLua's LuaEnv (xLua is not here): the Lua itself runs on the NuGet package MoonSharp.
// Lua reaches C# through CS.Namespace.Type; [CSharpCallLua] delegates and interfaces, LuaTable and
// LuaFunction are made from Lua values as xLua makes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;
using MoonSharp.Interpreter.Loaders;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        static readonly Dictionary<IntPtr, LuaEnv> states = new Dictionary<IntPtr, LuaEnv>();
        static int lastState;

        internal Script script;
        /// <summary>
        /// A counter cast to IntPtr rather than a native Lua state as in xLua; it only serves as
        /// the key into states.
        /// </summary>
        internal readonly IntPtr L;
        internal readonly Stack<Frame> frames = new Stack<Frame>();
        internal Table registeringClass;
        internal readonly Dictionary<Type, Table> classTables = new Dictionary<Type, Table>();
        internal readonly ObjectTranslator translator;
        readonly DynValue classOf;
        readonly List<CustomLoader> loaders = new List<CustomLoader>();

        static LuaEnv()
        {
            UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
            CustomConvertersCollection c = Script.GlobalOptions.CustomConverters;
            c.SetClrToScriptCustomConversion(typeof(LuaTable), (s, o) => DynValue.NewTable(((LuaTable)o).table));
            c.SetClrToScriptCustomConversion(typeof(LuaFunction), (s, o) => ((LuaFunction)o).function);
            c.SetScriptToClrCustomConversion(DataType.Table, typeof(LuaTable), v => new LuaTable(v.Table));
            c.SetScriptToClrCustomConversion(DataType.Function, typeof(LuaFunction), v => new LuaFunction(v));
            foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()))
            {
                if (!t.IsDefined(typeof(CSharpCallLuaAttribute), false)) continue;
                Type type = t;
                if (typeof(Delegate).IsAssignableFrom(t))
                    c.SetScriptToClrCustomConversion(DataType.Function, t, v => MakeDelegate(type, new LuaFunction(v)));
                else if (t.IsInterface)
                    c.SetScriptToClrCustomConversion(DataType.Table, t, v => LuaTableProxy.Create(type, new LuaTable(v.Table)));
            }
        }

        public LuaEnv()
        {
            script = new Script(CoreModules.Preset_Complete);
            script.Options.ScriptLoader = new Loader(this);
            // Lua print goes straight to Debug.Log, without the "LUA: " prefix xLua adds.
            script.Options.DebugPrint = s => UnityEngine.Debug.Log(s);
            L = (IntPtr)(++lastState);
            states[L] = this;
            translator = new ObjectTranslator(this);
            script.Globals["CS"] = Namespace("");
            // A type's class table: reads and writes its static members, those it inherits on its base
            // type's class, and calling it constructs.
            classOf = script.DoString("return function(statics, baseOwning) return setmetatable({}, {"
                + "__index = function(_, k) local base = baseOwning(k) if base ~= nil then return base[k] end return statics[k] end,"
                + "__newindex = function(_, k, v) local base = baseOwning(k) if base ~= nil then base[k] = v else statics[k] = v end end,"
                + "__call = function(_, ...) return statics.__new(...) end }) end", null, "CS");
        }

        internal static LuaEnv Of(IntPtr L) { return states[L]; }

        public LuaTable Global { get { return new LuaTable(script.Globals); } }

        public LuaTable NewTable() { return new LuaTable(new Table(script)); }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return ToResults(script.DoString(chunk, env == null ? null : env.table, chunkName));
        }

        public void AddLoader(CustomLoader loader) { loaders.Add(loader); }

        /// <summary>
        /// Only unregisters the state and drops the script; xLua's Dispose also throws while C#
        /// delegates still hold Lua functions, which is never checked here.
        /// </summary>
        public void Dispose()
        {
            states.Remove(L);
            script = null;
        }

        internal static object[] ToResults(DynValue r)
        {
            if (r.Type == DataType.Void) return new object[0];
            DynValue[] all = r.Type == DataType.Tuple ? r.Tuple : new[] { r };
            return all.Select(v => ToCs(v, typeof(object))).ToArray();
        }

        internal static object ToCs(DynValue v, Type type)
        {
            if (v == null || v.IsNil()) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(object))
            {
                if (v.Type == DataType.Table) return new LuaTable(v.Table);
                if (v.Type == DataType.Function) return new LuaFunction(v);
                return v.ToObject();
            }
            return v.ToObject(type);
        }

        static Delegate MakeDelegate(Type type, LuaFunction function)
        {
            ParameterExpression[] ps = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression args = Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))));
            return Expression.Lambda(type, Expression.Call(Expression.Constant(function), typeof(LuaFunction).GetMethod("Call"), args), ps).Compile();
        }

        // CS.A.B resolves each name to a namespace table or, once it names a type, to its class:
        // the table a generated wrap registers, else a table over MoonSharp's static userdata of the type.
        DynValue Namespace(string path)
        {
            Table ns = new Table(script);
            ns.MetaTable = new Table(script);
            ns.MetaTable["__index"] = DynValue.NewCallback((ctx, args) =>
            {
                string name = path.Length == 0 ? args[1].String : path + "." + args[1].String;
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
                DynValue found = type == null ? Namespace(name) : Class(type);
                args[0].Table.Set(args[1], found);
                return found;
            });
            return DynValue.NewTable(ns);
        }

        DynValue Class(Type type)
        {
            Type wrap = type.IsGenericType ? null : Type.GetType("XLua.CSObjectWrap." + type.FullName.Replace(".", "").Replace("+", "") + "Wrap");
            MethodInfo register = wrap == null ? null : wrap.GetMethod("__Register");
            if (register == null)
            {
                // The base type's class, made the first time an inherited member is asked for.
                DynValue baseClass = null;
                DynValue baseOwning = DynValue.NewCallback((ctx, args) =>
                {
                    if (!Inherits(type, args[0].CastToString())) return DynValue.Nil;
                    if (baseClass == null) baseClass = Class(type.BaseType);
                    return baseClass;
                });
                return script.Call(classOf, UserData.CreateStatic(type), baseOwning);
            }
            register.Invoke(null, new object[] { L });
            return DynValue.NewTable(classTables[type]);
        }

        // A public static member that the type does not declare and one of its base types does.
        static bool Inherits(Type type, string name)
        {
            if (name == null) return false;
            if (type.GetMember(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).Length > 0) return false;
            return type.GetMember(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Length > 0;
        }

        // Runs a wrap's lua_CSFunction with the Lua arguments as its frame; what it pushes is returned.
        internal DynValue Callback(LuaDLL.lua_CSFunction function)
        {
            return DynValue.NewCallback((ctx, args) =>
            {
                Frame frame = new Frame { Args = args.GetArray(0), Results = new List<DynValue>() };
                frames.Push(frame);
                try
                {
                    // Keeps the first count values pushed, where Lua keeps the top count; the two
                    // agree when the function pushes exactly count values.
                    int count = function(L);
                    return DynValue.NewTuple(frame.Results.Take(count).ToArray());
                }
                finally { frames.Pop(); }
            });
        }

        // The arguments a wrap function reads and the values it pushes.
        internal class Frame
        {
            public DynValue[] Args;
            public List<DynValue> Results;
        }

        class Loader : ScriptLoaderBase
        {
            readonly LuaEnv env;
            readonly Dictionary<string, byte[]> found = new Dictionary<string, byte[]>();

            public Loader(LuaEnv env) { this.env = env; }

            public override string ResolveModuleName(string modname, Table globalContext)
            {
                foreach (CustomLoader loader in env.loaders)
                {
                    string path = modname;
                    byte[] bytes = loader(ref path);
                    if (bytes != null) { found[path] = bytes; return path; }
                }
                return null;
            }

            public override bool ScriptFileExists(string name) { return found.ContainsKey(name); }

            public override object LoadFile(string file, Table globalContext) { return Encoding.UTF8.GetString(found[file]); }
        }
    }
}
