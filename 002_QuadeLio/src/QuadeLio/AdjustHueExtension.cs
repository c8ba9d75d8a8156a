/*
 * Markup extension that returns BaseColor with its hue turned by HueDiff degrees. It round-trips
 * through HSV so saturation and value stay the same, and the parameterless constructor gives
 * Transparent with no shift.
 */
using System;
using System.Windows.Media;
using BaseLibrary.Common;

namespace QuadeLio
{
    [System.Windows.Markup.MarkupExtensionReturnType(typeof(Color))]
    public class AdjustHueExtension : System.Windows.Markup.MarkupExtension
    {
        public Color BaseColor { get; set; }
        public float HueDiff { get; set; }

        public AdjustHueExtension()
            : this(Colors.Transparent, 0)
        { }

        public AdjustHueExtension(Color baseColor, float hueDiff)
        {
            BaseColor = baseColor;
            HueDiff = hueDiff;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var hsv = BaseColor.ToHSV();
            // HueDiff can be any sign or size, because ToRGB wraps the sum.
            hsv.Hue += HueDiff;

            return hsv.ToRGB();
        }
    }
}
