// Stand-in for the Unity engine (UnityEngine.dll): vectors, quaternions, Mathf, animation curves. Not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return default; }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static implicit operator Vector3(Vector2 vector)
        {
            return new Vector3(vector.x, vector.y);
        }

        public static implicit operator Vector2(Vector3 vector)
        {
            return new Vector2(vector.x, vector.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return default; }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public float magnitude
        {
            get { return MathF.Sqrt(sqrMagnitude); }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float scale)
        {
            return new Vector3(a.x * scale, a.y * scale, a.z * scale);
        }

        // Equal when closer than 1e-5, as in Unity.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).sqrMagnitude < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 vector && x == vector.x && y == vector.y && z == vector.z;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        // A turn of degrees about axis 0 (x), 1 (y) or 2 (z).
        static Quaternion AxisRotation(float degrees, int axis)
        {
            float halfAngle = degrees * Mathf.Deg2Rad / 2;
            float sine = MathF.Sin(halfAngle);
            return new Quaternion(axis == 0 ? sine : 0, axis == 1 ? sine : 0, axis == 2 ? sine : 0, MathF.Cos(halfAngle));
        }

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AxisRotation(y, 1) * AxisRotation(x, 0) * AxisRotation(z, 2);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                float sineX = Math.Clamp(2 * (w * x - y * z), -1, 1);
                float angleX = MathF.Asin(sineX);
                float angleY;
                float angleZ;
                if (MathF.Abs(sineX) > 0.99999f)
                {
                    angleY = MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
                    angleZ = 0;
                }
                else
                {
                    angleY = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                    angleZ = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                }
                // Degrees in [0, 360).
                static float Normalize(float radians)
                {
                    float degrees = radians * Mathf.Rad2Deg % 360;
                    if (degrees < 0)
                    {
                        degrees += 360;
                    }
                    return degrees >= 359.9999f ? 0 : degrees;
                }
                return new Vector3(Normalize(angleX), Normalize(angleY), Normalize(angleZ));
            }
        }

        static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = Dot(a, b);
            if (dot < 0)
            {
                dot = -dot;
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            // Nearly equal rotations are blended straight.
            float weightA = 1 - t;
            float weightB = t;
            if (dot < 0.9995f)
            {
                float theta = MathF.Acos(dot);
                float sine = MathF.Sin(theta);
                weightA = MathF.Sin(weightA * theta) / sine;
                weightB = MathF.Sin(t * theta) / sine;
            }
            Quaternion blend = new Quaternion(a.x * weightA + b.x * weightB, a.y * weightA + b.y * weightB, a.z * weightA + b.z * weightB, a.w * weightA + b.w * weightB);
            float length = MathF.Sqrt(Dot(blend, blend));
            return new Quaternion(blend.x / length, blend.y / length, blend.z / length, blend.w / length);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Deg2Rad = PI / 180;
        public const float Rad2Deg = 180 / PI;

        public static float Atan(float value)
        {
            return MathF.Atan(value);
        }

        public static float Tan(float value)
        {
            return MathF.Tan(value);
        }

        public static float Sin(float value)
        {
            return MathF.Sin(value);
        }

        public static float Cos(float value)
        {
            return MathF.Cos(value);
        }

        public static float Abs(float value)
        {
            return MathF.Abs(value);
        }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0, 1);
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
    }

    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }

        // Hermite interpolation between the keys around time, held at the first and last key outside them.
        public float Evaluate(float time)
        {
            Keyframe[] keyframes = keys;
            int count = keyframes?.Length ?? 0;
            if (count == 0)
            {
                return 0;
            }
            if (time <= keyframes[0].time)
            {
                return keyframes[0].value;
            }
            if (time >= keyframes[count - 1].time)
            {
                return keyframes[count - 1].value;
            }
            int next = 1;
            while (keyframes[next].time < time)
            {
                next++;
            }
            Keyframe start = keyframes[next - 1];
            Keyframe end = keyframes[next];
            float span = end.time - start.time;
            float progress = (time - start.time) / span;
            float square = progress * progress;
            float cube = square * progress;
            return (2 * cube - 3 * square + 1) * start.value + (cube - 2 * square + progress) * span * start.outTangent + (3 * square - 2 * cube) * end.value + (cube - square) * span * end.inTangent;
        }
    }
}
