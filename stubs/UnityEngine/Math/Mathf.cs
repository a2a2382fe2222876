// Plain stand-in for part of Unity's engine (Mathf), written for this project.
using System;

namespace UnityEngine
{
    /// <summary>Common float math helpers, as Unity's Mathf.</summary>
    public struct Mathf
    {
        /// <summary>The number pi.</summary>
        public const float PI = (float)Math.PI;
        /// <summary>Positive infinity.</summary>
        public const float Infinity = float.PositiveInfinity;
        /// <summary>Negative infinity.</summary>
        public const float NegativeInfinity = float.NegativeInfinity;
        /// <summary>Degrees-to-radians factor.</summary>
        public const float Deg2Rad = PI * 2f / 360f;
        /// <summary>Radians-to-degrees factor.</summary>
        public const float Rad2Deg = 1f / Deg2Rad;
        /// <summary>The smallest positive float.</summary>
        public static readonly float Epsilon = float.Epsilon;

        /// <summary>Sine of an angle in radians.</summary>
        public static float Sin(float f) { return (float)Math.Sin(f); }
        /// <summary>Cosine of an angle in radians.</summary>
        public static float Cos(float f) { return (float)Math.Cos(f); }
        /// <summary>Tangent of an angle in radians.</summary>
        public static float Tan(float f) { return (float)Math.Tan(f); }
        /// <summary>Arc-sine in radians.</summary>
        public static float Asin(float f) { return (float)Math.Asin(f); }
        /// <summary>Arc-cosine in radians.</summary>
        public static float Acos(float f) { return (float)Math.Acos(f); }
        /// <summary>Arc-tangent in radians.</summary>
        public static float Atan(float f) { return (float)Math.Atan(f); }
        /// <summary>Angle in radians whose tangent is y/x.</summary>
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        /// <summary>Square root.</summary>
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        /// <summary>Absolute value.</summary>
        public static float Abs(float f) { return Math.Abs(f); }
        /// <summary>Absolute value.</summary>
        public static int Abs(int value) { return Math.Abs(value); }
        /// <summary>Smaller of two values.</summary>
        public static float Min(float a, float b) { return a < b ? a : b; }
        /// <summary>Smallest of several values.</summary>
        public static float Min(params float[] values)
        {
            if (values.Length == 0) return 0f;
            float m = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
            return m;
        }
        /// <summary>Smaller of two values.</summary>
        public static int Min(int a, int b) { return a < b ? a : b; }
        /// <summary>Smallest of several values.</summary>
        public static int Min(params int[] values)
        {
            if (values.Length == 0) return 0;
            int m = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
            return m;
        }
        /// <summary>Larger of two values.</summary>
        public static float Max(float a, float b) { return a > b ? a : b; }
        /// <summary>Largest of several values.</summary>
        public static float Max(params float[] values)
        {
            if (values.Length == 0) return 0f;
            float m = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
            return m;
        }
        /// <summary>Larger of two values.</summary>
        public static int Max(int a, int b) { return a > b ? a : b; }
        /// <summary>Largest of several values.</summary>
        public static int Max(params int[] values)
        {
            if (values.Length == 0) return 0;
            int m = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
            return m;
        }
        /// <summary>f raised to power p.</summary>
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        /// <summary>e raised to power.</summary>
        public static float Exp(float power) { return (float)Math.Exp(power); }
        /// <summary>Logarithm in a base.</summary>
        public static float Log(float f, float p) { return (float)Math.Log(f, p); }
        /// <summary>Natural logarithm.</summary>
        public static float Log(float f) { return (float)Math.Log(f); }
        /// <summary>Base 10 logarithm.</summary>
        public static float Log10(float f) { return (float)Math.Log10(f); }
        /// <summary>Smallest integer value not less than f.</summary>
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        /// <summary>Largest integer value not greater than f.</summary>
        public static float Floor(float f) { return (float)Math.Floor(f); }
        /// <summary>f rounded to the nearest integer (halves to even, as Unity).</summary>
        public static float Round(float f) { return (float)Math.Round(f); }
        /// <summary>Ceil as an int.</summary>
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        /// <summary>Floor as an int.</summary>
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        /// <summary>Round as an int.</summary>
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        /// <summary>1 for positive or zero, -1 for negative.</summary>
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

        /// <summary>Clamps value between min and max.</summary>
        public static float Clamp(float value, float min, float max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }
        /// <summary>Clamps value between min and max.</summary>
        public static int Clamp(int value, int min, int max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }
        /// <summary>Clamps value between 0 and 1.</summary>
        public static float Clamp01(float value)
        {
            if (value < 0f) return 0f;
            if (value > 1f) return 1f;
            return value;
        }
        /// <summary>Linear interpolation, t clamped to [0,1].</summary>
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        /// <summary>Linear interpolation without clamping t.</summary>
        public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }
        /// <summary>Interpolates angles in degrees along the shortest way.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360f);
            if (delta > 180f) delta -= 360f;
            return a + delta * Clamp01(t);
        }
        /// <summary>Moves current towards target by at most maxDelta.</summary>
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Abs(target - current) <= maxDelta) return target;
            return current + Sign(target - current) * maxDelta;
        }
        /// <summary>MoveTowards for angles in degrees.</summary>
        public static float MoveTowardsAngle(float current, float target, float maxDelta)
        {
            float delta = DeltaAngle(current, target);
            if (-maxDelta < delta && delta < maxDelta) return target;
            target = current + delta;
            return MoveTowards(current, target, maxDelta);
        }
        /// <summary>Hermite interpolation between from and to.</summary>
        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }
        /// <summary>Compares two floats with a small tolerance.</summary>
        public static bool Approximately(float a, float b)
        {
            return Abs(b - a) < Max(0.000001f * Max(Abs(a), Abs(b)), Epsilon * 8f);
        }
        /// <summary>Critically damped spring towards target, using Time.deltaTime.</summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
        }
        /// <summary>Critically damped spring towards target, using Time.deltaTime.</summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
        }
        /// <summary>Critically damped spring towards target.</summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            smoothTime = Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float originalTo = target;
            float maxChange = maxSpeed * smoothTime;
            change = Clamp(change, -maxChange, maxChange);
            target = current - change;
            float temp = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            float output = target + (change + temp) * exp;
            if (originalTo - current > 0f == output > originalTo)
            {
                output = originalTo;
                currentVelocity = (output - originalTo) / deltaTime;
            }
            return output;
        }
        /// <summary>SmoothDamp for angles in degrees, using Time.deltaTime.</summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            return SmoothDampAngle(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
        }
        /// <summary>SmoothDamp for angles in degrees.</summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            target = current + DeltaAngle(current, target);
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
        }
        /// <summary>Loops t so it is never larger than length and never smaller than 0.</summary>
        public static float Repeat(float t, float length)
        {
            return Clamp(t - Floor(t / length) * length, 0f, length);
        }
        /// <summary>Ping-pongs t between 0 and length.</summary>
        public static float PingPong(float t, float length)
        {
            t = Repeat(t, length * 2f);
            return length - Abs(t - length);
        }
        /// <summary>Where value lies between a and b, clamped to [0,1].</summary>
        public static float InverseLerp(float a, float b, float value)
        {
            if (a != b) return Clamp01((value - a) / (b - a));
            return 0f;
        }
        /// <summary>Shortest difference between two angles in degrees, in [-180,180].</summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360f);
            if (delta > 180f) delta -= 360f;
            return delta;
        }
        /// <summary>True if value is a power of two.</summary>
        public static bool IsPowerOfTwo(int value) { return value > 0 && (value & (value - 1)) == 0; }
        /// <summary>Smallest power of two not less than value.</summary>
        public static int NextPowerOfTwo(int value)
        {
            int p = 1;
            while (p < value) p <<= 1;
            return p;
        }
    }
}
