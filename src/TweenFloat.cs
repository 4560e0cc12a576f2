/*
 * Tweens one float on top of BaseTween and reports each value through a callback instead of
 * writing to a component. Static Begin reuses or adds one TweenFloat on the target and calls Do.
 * Do stores the range, duration, loop mode and callbacks, sets up easing, reports the start value
 * and then starts the run with Go. UpdateProgress maps progress 0 to from and 1 to to.
 */
using UnityEngine;

/// <summary>
/// 渐变脚本 
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class TweenFloat : BaseTween
{
    public float FromFloat = 0;
    public float ToFloat = 0;

    [XLua.CSharpCallLua]
    public delegate void SetFloatCallBackDelegate(float value);

    private SetFloatCallBackDelegate UpdateFloatCallBack;

    private float FloatDis = 0;

    /// <summary>
    /// 渐变插值 from:起始点 to:结束点
    /// </summary>
    public static void Begin(GameObject go, float from, float to, float time, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack = null)
    {
        // The short form plays once with the "Line" type.
        Begin(go, from, to, time, TweenType.Line.ToString(), TweenLoopType.Once, updateFloatCallBack, finishCallBack);
    }


    public static void Begin(GameObject go, float from, float to, float time, string type, TweenLoopType loopType, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack)
    {
        //设置初始变量
        TweenFloat comp = go.GetComponent<TweenFloat>();
        // Because one component is reused per object, a new Begin replaces the settings of any
        // float tween already running there.
        if (comp == null)
            comp = go.AddComponent<TweenFloat>();
        //开始插值
        comp.Do(from, to, time, type, loopType, updateFloatCallBack, finishCallBack);
    }
    public static void Stop(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        TweenFloat comp = go.GetComponent<TweenFloat>();
        if (comp != null)
        {
            comp.Stop();
        }
    }

    public void Do(float from, float to, float time, string type, TweenLoopType loopType, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack)
    {
        this.FromFloat = from;
        this.ToFloat = to;
        // Cached for UpdateProgress. From 2 to 10 gives 8, so progress 0.25 yields 2 + 8 * 0.25 =
        // 4.
        this.FloatDis = to - from;
        this.TweenTime = time;
        mLoopType = loopType;
        this.UpdateFloatCallBack = updateFloatCallBack;
        this.FinishCallBack = finishCallBack;
        //此方法不能提前设置，因需要FromTimeRatio已经被设置
        InitTweenType(type);
        // The callback receives the start value before Go, ahead of the first tweened frame.
        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        float value = FromFloat + (FloatDis * progress);

        // With a null callback the tween still runs but reports nothing.
        if (UpdateFloatCallBack != null)
            UpdateFloatCallBack(value);
    }
}
