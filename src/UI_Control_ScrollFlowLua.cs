using UnityEngine;
using XLua;

/// <summary>
/// 单个节点
/// </summary>
[CSharpCallLua]
public delegate void CallLuaWithScrollFlowItem(UI_Control_ScrollFlow_Item go);

/// <summary>
/// 单个节点Go
/// </summary>
[CSharpCallLua]
public delegate void LuaCallByGoDelegate(LuaComponent go);

/// <summary>
/// 有参回调
/// </summary>
/// <param name="param"></param>
[CSharpCallLua]
public delegate void LuaCallWithParamObj(params object[] param);



/// <summary>
/// 语言配置
/// </summary>
[LuaCallCSharp]
public enum LanguageKeyType
{
    /// <summary>
    /// English is 0, so an unset LanguageKeyType defaults to English.
    /// </summary>
    English,
    Chinese,
}
