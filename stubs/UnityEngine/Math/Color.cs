// Plain stand-in for part of Unity's engine (Color, Color32), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>An RGBA color with float components in [0,1], as Unity's Color.</summary>
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        /// <summary>Red.</summary>
        public float r;
        /// <summary>Green.</summary>
        public float g;
        /// <summary>Blue.</summary>
        public float b;
        /// <summary>Alpha.</summary>
        public float a;

        /// <summary>Creates a color.</summary>
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>Creates an opaque color.</summary>
        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        /// <summary>Component by index (r, g, b, a).</summary>
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return r;
                    case 1: return g;
                    case 2: return b;
                    case 3: return a;
                    default: throw new IndexOutOfRangeException("Invalid Color index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: r = value; break;
                    case 1: g = value; break;
                    case 2: b = value; break;
                    case 3: a = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Color index!");
                }
            }
        }

        /// <summary>Solid red.</summary>
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        /// <summary>Solid green.</summary>
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        /// <summary>Solid blue.</summary>
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        /// <summary>Solid white.</summary>
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        /// <summary>Solid black.</summary>
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        /// <summary>Unity's yellow (1, 0.92, 0.016).</summary>
        public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
        /// <summary>Cyan.</summary>
        public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
        /// <summary>Magenta.</summary>
        public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
        /// <summary>Gray (0.5).</summary>
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        /// <summary>Grey (0.5).</summary>
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        /// <summary>Transparent black.</summary>
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        /// <summary>Perceived brightness.</summary>
        public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }
        /// <summary>Largest of r, g, b.</summary>
        public float maxColorComponent { get { return Math.Max(Math.Max(r, g), b); } }
        /// <summary>Same color (no color-space conversion in this stand-in).</summary>
        public Color linear { get { return this; } }
        /// <summary>Same color (no color-space conversion in this stand-in).</summary>
        public Color gamma { get { return this; } }

        /// <summary>Linear interpolation, t clamped to [0,1].</summary>
        public static Color Lerp(Color a, Color b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
        /// <summary>Linear interpolation without clamping.</summary>
        public static Color LerpUnclamped(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>Color from hue, saturation, value in [0,1].</summary>
        public static Color HSVToRGB(float H, float S, float V)
        {
            if (S == 0f) return new Color(V, V, V, 1f);
            float h = Mathf.Repeat(H, 1f) * 6f;
            int i = (int)Math.Floor(h);
            float f = h - i;
            float p = V * (1f - S);
            float q = V * (1f - S * f);
            float t = V * (1f - S * (1f - f));
            switch (i % 6)
            {
                case 0: return new Color(V, t, p, 1f);
                case 1: return new Color(q, V, p, 1f);
                case 2: return new Color(p, V, t, 1f);
                case 3: return new Color(p, q, V, 1f);
                case 4: return new Color(t, p, V, 1f);
                default: return new Color(V, p, q, 1f);
            }
        }

        /// <summary>Hue, saturation, value in [0,1] of a color.</summary>
        public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V)
        {
            float max = rgbColor.maxColorComponent;
            float min = Math.Min(Math.Min(rgbColor.r, rgbColor.g), rgbColor.b);
            float d = max - min;
            V = max;
            S = max > 0f ? d / max : 0f;
            if (d <= 0f)
            {
                H = 0f;
                return;
            }
            float h;
            if (max == rgbColor.r) h = (rgbColor.g - rgbColor.b) / d;
            else if (max == rgbColor.g) h = 2f + (rgbColor.b - rgbColor.r) / d;
            else h = 4f + (rgbColor.r - rgbColor.g) / d;
            H = Mathf.Repeat(h / 6f, 1f);
        }

        /// <summary>Sum.</summary>
        public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
        /// <summary>Difference.</summary>
        public static Color operator -(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
        /// <summary>Component-wise product.</summary>
        public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
        /// <summary>Scaling.</summary>
        public static Color operator *(Color a, float b) { return new Color(a.r * b, a.g * b, a.b * b, a.a * b); }
        /// <summary>Scaling.</summary>
        public static Color operator *(float b, Color a) { return new Color(a.r * b, a.g * b, a.b * b, a.a * b); }
        /// <summary>Division.</summary>
        public static Color operator /(Color a, float b) { return new Color(a.r / b, a.g / b, a.b / b, a.a / b); }
        /// <summary>Approximate equality, as Unity.</summary>
        public static bool operator ==(Color lhs, Color rhs) { return (Vector4)lhs == (Vector4)rhs; }
        /// <summary>Approximate inequality.</summary>
        public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }
        /// <summary>Color to Vector4.</summary>
        public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
        /// <summary>Vector4 to Color.</summary>
        public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }

        /// <summary>Exact equality.</summary>
        public override bool Equals(object other) { return other is Color && Equals((Color)other); }
        /// <summary>Exact equality.</summary>
        public bool Equals(Color other) { return r == other.r && g == other.g && b == other.b && a == other.a; }
        /// <summary>Hash code.</summary>
        public override int GetHashCode() { return ((Vector4)this).GetHashCode(); }
        /// <summary>"RGBA(r, g, b, a)" with three decimals.</summary>
        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "RGBA(" + r.ToString("F3", c) + ", " + g.ToString("F3", c) + ", " + b.ToString("F3", c) + ", " + a.ToString("F3", c) + ")";
        }
    }

    /// <summary>An RGBA color with byte components, as Unity's Color32.</summary>
    [Serializable]
    public struct Color32
    {
        /// <summary>Red.</summary>
        public byte r;
        /// <summary>Green.</summary>
        public byte g;
        /// <summary>Blue.</summary>
        public byte b;
        /// <summary>Alpha.</summary>
        public byte a;

        /// <summary>Creates a color.</summary>
        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>Linear interpolation, t clamped to [0,1].</summary>
        public static Color32 Lerp(Color32 a, Color32 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
        }

        /// <summary>Color to Color32.</summary>
        public static implicit operator Color32(Color c)
        {
            return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        }

        /// <summary>Color32 to Color.</summary>
        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }

        private static byte ToByte(float f)
        {
            return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        }

        /// <summary>"RGBA(r, g, b, a)".</summary>
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }
}
