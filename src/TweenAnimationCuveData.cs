/*
 * An asset holding an AnimationCurve that maps a progress value to a curve value.
 */
using UnityEngine;


public class TweenAnimationCuveData : ScriptableObject
{
    public AnimationCurve mAnimationCurve;

    public float GetValueByProgress(float timeProgress)
    {
        return mAnimationCurve.Evaluate(timeProgress);
    }
}
