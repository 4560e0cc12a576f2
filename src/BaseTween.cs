using Bundle;
using UnityEngine;

/// <summary>
/// Runs a tween on the engine's frames: the curve of its TweenType turns elapsed time / TweenTime
/// into the progress handed to UpdateProgress.
/// </summary>
public abstract class BaseTween : MonoBehaviour
{
    const string CurvePath = "ValviRia/GameResources/TweenCurve/";

    public float TweenTime;
    public TweenLoopType mLoopType;
    public TweenCallbackDelegate FinishCallBack;

    private TweenAnimationCuveData mCurve;
    private float mElapsed;
    private bool mPlaying;
    private bool mBackward;

    /// <summary>
    /// type is a TweenType name; its curve is shipped as ValviRia/GameResources/TweenCurve/type.
    /// </summary>
    public void InitTweenType(string type)
    {
        mCurve = CommonTool.LoadResource(CurvePath + type, LoadBundleType.asset) as TweenAnimationCuveData;
    }

    public void Go()
    {
        mElapsed = 0;
        mBackward = false;
        mPlaying = true;
    }

    /// <summary>
    /// Stops where it is, without the finish callback.
    /// </summary>
    public void Stop()
    {
        mPlaying = false;
    }

    /// <summary>
    /// Puts the tween on its end value as if it had run out.
    /// </summary>
    public void JumpToEnd()
    {
        mPlaying = false;
        UpdateProgress(mCurve.GetValueByProgress(1));
        if (FinishCallBack != null) FinishCallBack();
    }

    void Update()
    {
        if (!mPlaying)
        {
            return;
        }
        mElapsed += Time.deltaTime;
        if (mElapsed >= TweenTime)
        {
            if (mLoopType == TweenLoopType.Once)
            {
                JumpToEnd();
                return;
            }
            // Loop starts again from the beginning; PingPong turns back.
            mElapsed = TweenTime > 0 ? mElapsed % TweenTime : 0;
            if (mLoopType == TweenLoopType.PingPong) mBackward = !mBackward;
        }
        float progress = TweenTime > 0 ? mElapsed / TweenTime : 1;
        UpdateProgress(mCurve.GetValueByProgress(mBackward ? 1 - progress : progress));
    }

    protected abstract void UpdateProgress(float progress);
}
