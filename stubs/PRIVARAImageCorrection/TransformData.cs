// Stand-in for the placement data of the maker's image-correction library, which can't be had.
// A placement maps the photo, turned by ImageSourceController.Rotate and centred on the origin, into the
// frame: each point z becomes z * TransVector + OffsetPoint, measured from the frame's centre.
// TransVector maps the photo's own pixels to the frame's at ImageSourceController.InputDpi; OffsetPoint
// is in millimetres, the layout's unit, so that a move of one unit moves a photo as far as a text.
using System;
using System.Numerics;

namespace PRIVARA.OrderController.Imaging
{
    /// <summary>
    /// How a photo is fitted into its frame. The program only carries it in ImageEditParam.
    /// </summary>
    public enum FittingType
    {
    }

    public class TransformData
    {
        /// <summary>
        /// Where the photo's centre lies, measured from the frame's centre.
        /// </summary>
        public Complex OffsetPoint { get; set; }

        /// <summary>
        /// The photo's scale (magnitude) and turn (angle).
        /// </summary>
        public Complex TransVector { get; set; }

        /// <summary>
        /// True for NotInitialized: ImageSourceController.LoadImage replaces it with the default
        /// placement once the photo's size is known.
        /// </summary>
        internal bool IsNotInitialized { get; private set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// A new placement that keeps the photo's size, centred in the frame.
        /// </summary>
        public static TransformData Identity
        {
            get { return new TransformData { TransVector = Complex.One }; }
        }

        /// <summary>
        /// A new placement that stands for the default one: the photo scaled to cover the frame and
        /// centred.
        /// </summary>
        public static TransformData NotInitialized
        {
            get { return new TransformData { TransVector = Complex.One, IsNotInitialized = true }; }
        }

        /// <summary>
        /// The scale at which an image of imageWidth x imageHeight, turned by rotate degrees (a multiple of
        /// 90), covers a frame of width x height, or with fitInside lies wholly inside it.
        /// </summary>
        public static double CalculateDefaultScaling(int rotate, double imageWidth, double imageHeight, double width, double height, bool fitInside)
        {
            // A quarter turn swaps the image's sides.
            var isQuarterTurn = ((rotate % 180) + 180) % 180 == 90;
            var scaleX = width / (isQuarterTurn ? imageHeight : imageWidth);
            var scaleY = height / (isQuarterTurn ? imageWidth : imageHeight);
            return fitInside ? Math.Min(scaleX, scaleY) : Math.Max(scaleX, scaleY);
        }
    }
}
