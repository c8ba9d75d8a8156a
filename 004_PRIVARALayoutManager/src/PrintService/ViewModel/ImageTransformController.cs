/*
 * Applies pan, rotation and scaling to the Transform of a bound ImageSourceController, treating
 * offsets and vectors as complex numbers so that rotation and scaling each become one
 * multiplication. ImageSource must be assigned before any method is called, and moves are divided
 * by ViewingMagnitude to turn on-screen distances into image units.
 */
using System;
using PRIVARA.OrderController.Imaging;
using System.Numerics;
using System.Windows;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class ImageTransformController : BaseLibrary.Common.BindableBase
    {
        #region プロパティ

        //ImageSourceController
        ImageSourceController imageSource;
        public ImageSourceController ImageSource
        {
            get { return imageSource; }
            set { SetProperty(ref imageSource, value); }
        }

        //表示倍率
        double viewingMagnitude = 1.0;
        public double ViewingMagnitude
        {
            get { return viewingMagnitude; }
            set { SetProperty(ref viewingMagnitude, value); }
        }
        #endregion

        #region パブリックメソッド

        //移動
        public void Translate(double X,double Y)
        {
            // A 10-pixel drag at ViewingMagnitude 2 moves OffsetPoint by 5, so ViewingMagnitude
            // must be non-zero.
            ImageSource.Transform.OffsetPoint
                += new Complex(X / ViewingMagnitude, Y / ViewingMagnitude);
        }

        //移動（割り当て）
        public void SetTranslate(Point startPosition,double X, double Y)
        {
            // The result depends only on startPosition and the total drag, so repeated calls do
            // not add up.
            ImageSource.Transform.OffsetPoint
                = new Complex(startPosition.X + X / ViewingMagnitude, startPosition.Y + Y / ViewingMagnitude);
        }

        //90度回転
        public void Rotate(int rot)
        {
            // Only this counter changes; OffsetPoint and TransVector stay as they are.
            ImageSource.Rotate += rot;
        }

        //任意の角度で回転
        public void RotateAngle(double angle)
        {
            // This is a unit-length complex number at the angle in radians. For 90 degrees it is
            // i, which turns an offset of (3, 0) into about (0, 3).
            Complex compAngle = Complex.FromPolarCoordinates(1.0, Math.PI / 180.0 * angle);

            ImageSource.Transform.OffsetPoint *= compAngle;
            ImageSource.Transform.TransVector *= compAngle;
        }

        //拡大縮小
        public void Scale(double scale)
        {
            // Both values scale about the origin, so a scale of 0.5 halves the offset and the
            // vector.
            ImageSource.Transform.OffsetPoint *= (Complex)scale;
            ImageSource.Transform.TransVector *= (Complex)scale;
        }

        //リセット
        public void Reset()
        {
        }
        #endregion
    }
}
