/*
 * Turns a Transform's local rotation between two orientations given as Euler angles. It does this
 * by spherical interpolation of quaternions, not by interpolating the angles. Overloads without a
 * start read the current local rotation's Euler angles, and all of them funnel into the
 * seven-argument Begin, which reuses or adds the component and calls Do. Do converts both angle
 * sets to quaternions, stores time, loop mode and callback, and sets up easing. It then caches the
 * transform, applies the start rotation and calls Go.
 */
using UnityEngine;

/// <summary>
/// 渐变脚本 
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class TweenRotation : BaseTween
{
    public Quaternion FromRotator;
    public Quaternion ToRotator;

    private Transform mTran;

    /// <summary>
    /// 渐变插值 from:起始点 to:结束点
    /// </summary>
    public static void Begin( GameObject go, Vector3 to, float time )
    {
        // Plays the "Line" type once with no callback.
        Begin( go, go.transform.localRotation.eulerAngles, to, time, TweenType.Line.ToString());
    }

    public static void Begin( GameObject go, Vector3 to, float time, TweenCallbackDelegate finishCallBack)
    {
        Begin( go, go.transform.localRotation.eulerAngles, to, time, TweenType.Line.ToString(), TweenLoopType.Once, finishCallBack);
    }
    public static void Begin( GameObject go, Vector3 to, float time, string type, TweenCallbackDelegate finishCallBack)
    {
        Begin( go, go.transform.localRotation.eulerAngles, to, time, type, TweenLoopType.Once, finishCallBack);
    }

    public static void Begin( GameObject go, Vector3 from, Vector3 to, float time, string type)
    {
        Begin( go, from, to, time, type, TweenLoopType.Once, null);
    }

    public static void Begin( GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack)
    {
        //设置初始变量
        TweenRotation comp = go.GetComponent<TweenRotation>();
        if (comp == null)
            comp = go.AddComponent<TweenRotation>();
        //开始插值
        comp.Do(from, to, time, type, loopType, finishCallBack);
    }

    public static void Stop(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        TweenRotation comp = go.GetComponent<TweenRotation>();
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
        TweenRotation comp = go.GetComponent<TweenRotation>();
        if (comp != null)
        {
            // Only an enabled component is jumped to its end.
            if (comp.enabled)
                comp.JumpToEnd();
        }
    }

    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack)
    {
        // Slerp takes the shortest arc. From (0,0,0) to (0,270,0) therefore turns 90 degrees the
        // other way instead of 270.
        this.FromRotator = Quaternion.Euler(from);
        this.ToRotator = Quaternion.Euler(to);
        this.TweenTime = time;
        mLoopType = loopType;
        this.FinishCallBack = finishCallBack;
        //此方法不能提前设置，因需要FromTimeRatio已经被设置
        InitTweenType(type);
        mTran = this.transform;
        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
       
        // Quaternion.Slerp clamps progress to [0,1], so values outside that range stop at an
        // endpoint.
        mTran.localRotation = Quaternion.Slerp(FromRotator, ToRotator, progress);//欧拉角计算出来有问题
    }
}
