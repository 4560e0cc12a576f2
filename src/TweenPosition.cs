/*
 * Moves a Transform in a straight line between two positions, in local or world space, with
 * BaseTween supplying progress. Every Begin overload funnels into the eight-argument one, which
 * reuses or adds one TweenPosition per object and calls Do. Do records the endpoints and their
 * difference, the space, duration, loop mode and finish callback. It then sets up easing, places
 * the object at the start and calls Go. Stop and QuickPlayAllAnim return quietly for a null object
 * or one without the component.
 */
using UnityEngine;

/// <summary>
/// 渐变脚本 
/// </summary>
/// 
[XLua.LuaCallCSharp(XLua.GenFlag.No)]

public class TweenPosition : BaseTween
{
    public Vector3 FromPosition;
    public Vector3 ToPosition;

    private Transform mTran;
    private Vector3 Dir;
    /// <summary>
    /// Overwritten on every Do, so each run uses the space its caller passed.
    /// </summary>
    private bool isLocal=true; // true:localPosition, false :position
    /// <summary>
    /// 渐变插值 from:起始点 to:结束点
    /// </summary>
    public static void Begin (GameObject go, Vector3 to, float time )
    {
        // Goes through the overload taking a TweenType, so it runs "EasyIn" once, in local space,
        // with no callback.
        Begin(go, go.transform.localPosition, to, time, TweenType.EasyIn);
    }
    /// <summary>
    /// Begins from the current position in the space isLocalPos picks; pass an explicit from value
    /// to start elsewhere.
    /// </summary>
    public static void Begin( GameObject go, Vector3 to, float time, TweenCallbackDelegate finishCallBack, bool isLocalPos)
    {
        // Plays "EasyInOut" once. The start is read from the same space the tween will write to.
        Begin( go, isLocalPos ? go.transform.localPosition : go.transform.position, to, time, TweenType.EasyInOut.ToString(), TweenLoopType.Once, finishCallBack, isLocalPos);
    }
    public static void Begin( GameObject go, Vector3 to, float time, string type, TweenCallbackDelegate finishCallBack , bool isLocalPos)
    {
        Begin( go, isLocalPos ? go.transform.localPosition : go.transform.position, to, time, type,TweenLoopType.Once, finishCallBack,isLocalPos);
    }
    public static void Begin( GameObject go, Vector3 to, float time, TweenCallbackDelegate finishCallBack)
    {
        // This overload is always local and linear.
        Begin( go, go.transform.localPosition, to, time, TweenType.Line.ToString(), TweenLoopType.Once, finishCallBack, true);
    }

    public static void Begin( GameObject go, Vector3 from, Vector3 to, float time, TweenType type)
    {
        // Passes the enum's name as the type string, with no callback and local space.
        Begin( go, from, to, time, type.ToString(), TweenLoopType.Once, null, true);
    }

    public static void Begin( GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool isLocalPos = true)
    {
        //设置初始变量
        TweenPosition comp = go.GetComponent<TweenPosition>();
        // Reusing the component means restarting on the same object replaces the earlier tween.
        if (comp == null)
            comp = go.AddComponent<TweenPosition>();
        //开始插值
        comp.Do(from, to, time, type, loopType, finishCallBack,isLocalPos);
    }


    public static void Stop(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        TweenPosition comp = go.GetComponent<TweenPosition>();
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
        TweenPosition comp = go.GetComponent<TweenPosition>();
        if (comp != null)
        {
            // A disabled component is left where it is.
            if(comp.enabled)
                comp.JumpToEnd();
        }
    }

    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool isLocalPos = true)
    {
        isLocal = isLocalPos;
        this.FromPosition = from;
        this.ToPosition = to;
        // From (0,0,0) to (4,2,0) gives Dir (4,2,0), so progress 0.5 places the object at (2,1,0).
        this.Dir = ToPosition - FromPosition;
        this.TweenTime = time;
        mLoopType = loopType;
        this.FinishCallBack = finishCallBack;
        //此方法不能提前设置，因需要FromTimeRatio已经被设置
        InitTweenType(type);

        // Cached before UpdateProgress(0), which writes through it.
        this.mTran = this.transform;

        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        if (isLocal)
        {
            mTran.localPosition = FromPosition + Dir * progress;
        }
        else
        {
            // World space is used when isLocalPos was false.
            mTran.position = FromPosition + Dir * progress;
        }
    }
}
