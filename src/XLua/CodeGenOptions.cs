/*
 * Defines the configuration shapes that xLua code generation reads: type lists for each call
 * direction, a blacklist, GC optimization settings and lazily bound member kinds.
 */
using System.Collections.Generic;
using System;
using System.Reflection.Emit;
using UnityEngine;
using System.Linq.Expressions;

namespace XLua
{
    /// <summary>
    /// 代码生成的关联文件配置
    /// </summary>
    public interface GenConfig
    {
        List<Type> LuaCallCSharp { get; }
        List<Type> CSharpCallLua { get; }
        /// <summary>
        /// Each inner list of strings identifies one member to leave out.
        /// </summary>
        List<List<string>> BlackList { get; }
    }

    public enum GenFlag
    {
        No = 0,
        /// <summary>
        /// Marked obsolete, so any reference to it warns to use GCOptimizeAttribute instead.
        /// </summary>
        [System.ObsoleteAttribute("use GCOptimizeAttribute instead")]
        GCOptimize = 1,
    }

    /// <summary>
    /// 代码生成的关联字段优化配置
    /// </summary>
    public interface GCOptimizeConfig {
        List<Type> TypeList { get; }
        Dictionary<Type, List<string>> AdditionalProperties { get; }
    }

    public enum LazyMemberTypes
    {
        Method,
        FieldGet,
        FieldSet,
        PropertyGet,
        PropertySet,
        Event,
    }

    /// <summary>
    /// 代码生成的优化标志位
    /// </summary>
    [Flags]
    public enum OptimizeFlag
    {
        Default = 0,
        /// <summary>
        /// Because the enum is marked Flags, values combine with bitwise OR.
        /// </summary>
        PackAsTable = 1,
    }
}
