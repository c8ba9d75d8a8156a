using System;

namespace BaseLibrary.Common
{
    public static class MathExtensions
    {
        private const double MmPerInch = 25.4;

        /// <summary>
        /// Millimetres to pixels at the given dpi: 100 mm at 96 dpi is about 378 px.
        /// </summary>
        public static double MmToPixel(this double mm, double dpi)
        {
            return mm / MmPerInch * dpi;
        }

        /// <summary>
        /// Pixels at the given dpi to millimetres: 360 px at 360 dpi is 25.4 mm.
        /// </summary>
        public static double PixelToMm(this double pixel, double dpi)
        {
            return pixel / dpi * MmPerInch;
        }

        /// <summary>
        /// Micrometres to millimetres: 152000 gives 152.
        /// </summary>
        public static double MicroMmToMm(this double microMm)
        {
            return microMm / 1000.0;
        }

        public static double Clamp(this double value, double min, double max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }
}
