/*
 * Places this object on the outline of a rounded rectangle centred on the parent's origin, at the
 * point lying in the direction of a given angle, so tweening the angle sweeps it around the
 * outline. Play first sets the rotation to 90 and then tweens angles into SetAngles. Stop only
 * hides the object.
 */
using UnityEngine;

public class TimeCDPosSet : MonoBehaviour {

    public float Width = 2;
    public float Height = 3;
    public float CircularRadius = 0.5f;
    public float SpeedAdd = 0.001f;
    public float Rotator = 1;

    private float maxAnglePosx;
    private float maxAnglePosy;

    /// <summary>
    /// Corner arc centres sit at (±maxAnglePosx, ±maxAnglePosy); with the defaults that is (±1.5,
    /// ±2.5). Size changes made after Awake do not move them.
    /// </summary>
    private void Awake() {
        maxAnglePosx = Width - CircularRadius;
        maxAnglePosy = Height - CircularRadius;
    }

    public void Play(float from, float to,float time) {
        SetRotator(90);
        TweenFloat.Begin(gameObject,from, to, time, (value) => {
            SetAngles(value);
        }, null);
    }

    public void Stop() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置角度
    /// </summary>
    public void SetAngles(float angles) {
        // Angle of the corner diagonal; with the defaults atan(3/2) ≈ 56.3°. Below it the ray
        // meets the side x = Width, and above it the side y = Height.
        float MaxAngle = Mathf.Atan(Height / Width) * Mathf.Rad2Deg;//最大角度
        float NewX = Width;
        float NewY = Height;

        angles = angles < 0 ? angles + 360 : angles;//也是为保险起见的，以防角度大于360，如果肯定当前角度 //在0-360之间，就可以删去这个判断语句
        angles = angles > 360 ? angles - 360 : angles;
        //得出当前参数得出图标真实对的应得到0点在钟表的位置的坐标
        if (angles < MaxAngle || (angles > 180 - MaxAngle && angles < 180 + MaxAngle) || angles > 360 - MaxAngle) {//依照数学中的x，y两个函数在定义域内会更为接近真实值
            NewY = NewX * Mathf.Tan(angles * Mathf.Deg2Rad);  //内部总结了数学中几乎大部分该有情况，当然还有反正切，画出来一看就了解了
        } else {
            NewX = NewY / Mathf.Tan(angles * Mathf.Deg2Rad);  //缺陷：在最值时，如果一个值达到，则另一个值会==0(NAN) 或者这里没有考虑上面的情况
        }

        bool isGreaterZero = NewX * NewY >= 0; //判断一下坐标系是属于同号坐标系

        NewY = Mathf.Abs(NewY);
        NewX = Mathf.Abs(NewX);//对两个值的绝对值进行计算，保证都大于0

        // With the defaults, 50° gives y = 2·tan50° ≈ 2.38, which is not above 2.5, so there is no
        // arc. At 55°, y ≈ 2.86 and x = 2, so the point is pulled onto the 0.5 radius arc.
        if (NewY > maxAnglePosy && NewX > maxAnglePosx) {//对特殊情况进行处理。保证可以形成一个标准的椭圆矩形范围
            //第一层计算就是二次计算当前斜率，并且计算出当前应该更新的实际坐标
            //之后依然是根据不同值给出不同计算公式
            float NewDistanceY = NewY - maxAnglePosy;
            float NewDistanceX = NewX - maxAnglePosx;
            // For 55° this is atan(0.36/0.5) ≈ 35.4°, giving about (1.5 + 0.41, 2.5 + 0.29) =
            // (1.91, 2.79).
            float newAngles = Mathf.Atan(NewDistanceY / NewDistanceX) * Mathf.Rad2Deg;

            float NewDistanceCosX = Mathf.Cos(newAngles * Mathf.Deg2Rad) * CircularRadius;
            float NewDistanceSinY = Mathf.Sin(newAngles * Mathf.Deg2Rad) * CircularRadius;

            NewY = maxAnglePosy + NewDistanceSinY;
            NewX = maxAnglePosx + NewDistanceCosX;
            // Rotation only changes inside a corner, with its sign flipped where x and y differ in
            // sign; elsewhere the last rotation stays.
            newAngles = Mathf.Atan(NewDistanceY / NewDistanceX * (isGreaterZero ? 1 : -1)) * Mathf.Rad2Deg;
            SetRotator(newAngles);
        }

        //总结出正负（这都是数学）
        int signY = angles >= 0 && angles < 180 ? 1 : -1;
        int signX = angles >= 90 && angles < 270 ? -1 : 1;

        NewY *= signY;
        NewX *= signX;
        transform.localPosition = (new Vector3(NewX, NewY));
    }

    private void SetRotator(float angles) {
        transform.localRotation = Quaternion.Euler(0, 0, angles);
    }
}
