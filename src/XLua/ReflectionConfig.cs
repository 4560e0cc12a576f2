/*
 * Configuration interface supplying the list of types flagged for reflection use.
 */
using System.Collections.Generic;
using System;
using System.Reflection.Emit;
using UnityEngine;
using System.Linq.Expressions;

namespace XLua
{
    public interface ReflectionConfig
    {
        List<Type> ReflectionUse { get; }
    }
}
