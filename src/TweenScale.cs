/*
 * Changes a Transform's local scale linearly between two vectors, with BaseTween providing
 * progress. Begin overloads funnel into the full one, which reuses or adds one TweenScale per
 * object and calls Do. Do stores the endpoints, time, loop mode and callback, sets up easing,
 * applies the start scale and then calls Go. Stop and QuickPlayAllAnim look the component up and
 * return for a null object or one without it.
 */
using UnityEngine;


/// <summary>
/// 渐变脚本 
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class TweenScale : BaseTween
{
    public Vector3 FromScale;
    public Vector3 ToScale;

    private Transform mTran;

    /// <summary>
    /// 渐变插值 from:起始点 to:结束点
    /// </summary>
    public static void Begin(GameObject go, Vector3 to, float time)
    {
        // Starts from the current local scale and plays the "Line" type once.
        Begin(go, go.transform.localScale, to, time, TweenType.Line.ToString());
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type)
    {
        Begin(go, from, to, time, type, TweenLoopType.Once, null);
    }

    /// <summary>
    /// By default it plays once with no finish callback.
    /// </summary>
    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType = TweenLoopType.Once, TweenCallbackDelegate finishCallBack = null)
    {
        //设置初始变量
        TweenScale comp = go.GetComponent<TweenScale>();
        if (comp == null)
            comp = go.AddComponent<TweenScale>();
        //开始插值
        comp.Do(from, to, time, type, loopType, finishCallBack);
    }

    public static void Stop(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        TweenScale comp = go.GetComponent<TweenScale>();
        if (comp != null)
        {
            comp.Stop();
        }
    }

    /// <summary>
    /// 直接显示，用于把动画跳到最后一帧
    /// </summary>
    public static void QuickPlayAllAnim(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        TweenScale comp = go.GetComponent<TweenScale>();
        if (comp != null)
        {
            // Only an enabled component is jumped to its end.
            if (comp.enabled)
                comp.JumpToEnd();
        }
    }



    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack)
    {
        this.FromScale = from;
        this.ToScale = to;
        this.TweenTime = time;
        mLoopType = loopType;
        this.FinishCallBack = finishCallBack;
        //此方法不能提前设置，因需要FromTimeRatio已经被设置
        InitTweenType(type);
        mTran = this.transform;
        mTran.localScale = FromScale;
        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // From (1,1,1) to (2,2,2), progress 0.5 gives (1.5,1.5,1.5).
        mTran.localScale = FromScale + (ToScale - FromScale) * progress;
    }
}
