/*
 * Converts WPF colors between byte RGB and floating-point HSV, with hue in degrees and saturation
 * and value from 0 to 1. ColorExtension.ToHSV converts one way and HSVColor.ToRGB converts back,
 * so callers can change a single HSV component in between. Alpha is not carried over, and
 * Color.FromRgb makes every result opaque.
 */
using System;
using System.Linq;
using System.Windows.Media;

namespace BaseLibrary.Common
{
    internal struct HSVColor
    {
        public float Hue { get; set; }
        public float Saturation { get; set; }
        public float Value { get; set; }

        public static HSVColor FromHSV(float h, float s, float v)
        {
            return new HSVColor
            {
                Hue = h,
                Saturation = s,
                Value = v
            };
        }

        public override string ToString()
        {
            return string.Format("H:{0} S:{1} V:{2}", Hue, Saturation, Value);
        }

        public Color ToRGB()
        {
            // Hue can be negative or above 360 after ToHSV or an added offset, so it is wrapped
            // into the 0 to 360 range. For example, -30 becomes 330.
            var hue = Hue % 360;
            if (hue < 0) hue += 360;

            // Hi picks the 60-degree sector and f is the position inside it. Hue 90 gives Hi 1 and
            // f 0.5, so with S=1 and V=1 case 1 returns (0.5, 1, 0).
            var Hi = ((int)(hue / 60d)) % 6;
            var f = hue / 60 - Hi;

            var q = Value * (1 - Saturation);
            var p = Value * (1 - f * Saturation);
            var t = Value * (1 - (1 - f) * Saturation);

            switch (Hi)
            {
                case 0: return FromRGB(Value, t, q);
                case 1: return FromRGB(p, Value, q);
                case 2: return FromRGB(q, Value, t);
                case 3: return FromRGB(q, p, Value);
                case 4: return FromRGB(t, q, Value);
                case 5: return FromRGB(Value, q, p);
                default: 
                    throw new InvalidOperationException();
            }
        }

        private Color FromRGB(float fr, float fg, float fb)
        {
            // Scaled channels are clamped to 0..255 and then truncated by the byte cast, so 0.5
            // becomes 127.
            fr *= 255;
            fg *= 255;
            fb *= 255;

            var r = (byte)((fr < 0) ? 0 : (fr > 255) ? 255 : fr);
            var g = (byte)((fg < 0) ? 0 : (fg > 255) ? 255 : fg);
            var b = (byte)((fb < 0) ? 0 : (fb > 255) ? 255 : fb);

            return Color.FromRgb(r,g,b);
        }
    }

    internal static class ColorExtension
    {
        public static HSVColor ToHSV(this Color c)
        {
            var fr = c.R / 255f;
            var fg = c.G / 255f;
            var fb = c.B / 255f;

            var rgb = new[] { fr, fg, fb };

            var imax = rgb.Max();
            var imin = rgb.Min();

            float H;
            // Grey colors have no hue, so 0 is used, and this branch also keeps the divisor below
            // from being zero.
            if (imax == imin)
            {
                H = 0;
            }
            else if (imax == fr)
            {
                // A red-dominant color with more blue than green gets a negative hue here. For
                // example, (255, 0, 128) gives about -30, which ToRGB wraps.
                H = 60 * (fg - fb) / (imax - imin) + 0;
            }
            else if (imax == fg)
            {
                H = 60 * (fb - fr) / (imax - imin) + 120;
            }
            else
            {
                H = 60 * (fr - fg) / (imax - imin) + 240;
            }

            float S;
            // Black gets saturation 0 instead of a division by zero.
            if (imax == 0)
            {
                S = 0;
            }
            else
            {
                S = (imax - imin) / imax;
            }
            var V = imax;

            return new HSVColor {Hue = H, Saturation = S, Value = V};
        }
    }
}
