/*
 * Markup extension producing a two-stop linear gradient from BaseColor to a darker color with the
 * same hue and saturation, at Angle degrees. The defaults give a vertical gradient ending at 95%
 * brightness.
 */
using System;
using System.Windows.Media;
using BaseLibrary.Common;

namespace QuadeLio
{
    [System.Windows.Markup.MarkupExtensionReturnType(typeof(LinearGradientBrush))]
    public class SemiFlatGradientBrushExtension : System.Windows.Markup.MarkupExtension
    {
        public Color BaseColor { get; set; }
        public float Diff { get; set; }
        public double Angle { get; set; }

        public SemiFlatGradientBrushExtension()
            : this(Colors.Transparent, .95f, 90)
        { }

        public SemiFlatGradientBrushExtension(Color baseColor, float diff, double angle)
        {
            BaseColor = baseColor;
            Diff = diff;
            Angle = angle;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var hsv = BaseColor.ToHSV();
            // Diff scales the HSV value, so 0.95 lowers brightness by 5%. Values above 1 brighten
            // the color until FromRGB clamps the channels at 255.
            hsv.Value *= Diff;

            var lgb = new LinearGradientBrush(BaseColor, hsv.ToRGB(), Angle);

            return lgb;
        }
    }
}
