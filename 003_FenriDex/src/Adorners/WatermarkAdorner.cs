/*
 * Paints a tiled image over an adorned element. The constructor builds a tiling ImageBrush from
 * the source and records the element's declared Width and Height. OnRender fills that rectangle
 * with the brush, and ArrangeOverride replaces the recorded size with the arranged size when the
 * declared one cannot be used.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace FenriDex.Adorners
{
    public class WatermarkAdorner : Adorner
    {
        public ImageSource WatermarkImage { get; private set; }
        public Size Size { get; private set; }
        public Brush Brush { get; private set; }

        public WatermarkAdorner(FrameworkElement adornedElement, ImageSource src) : base(adornedElement)
        {
            WatermarkImage = src;
            Size = new Size(adornedElement.Width,adornedElement.Height);

            ImageBrush brsh = new ImageBrush();
            brsh.ImageSource = WatermarkImage;
            brsh.TileMode = TileMode.Tile;
            brsh.ViewportUnits = BrushMappingMode.Absolute;
            // With Absolute units, each tile has a fixed size computed from the image's own Width
            // and Height, so the tiles keep their size however large the element is.
            brsh.Viewport = new Rect(0, 0, brsh.ImageSource.Width / 360.0 * 96.0 / 3.92, brsh.ImageSource.Height / 360.0 * 96.0 / 3.92);
            Brush = brsh;
        }
        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect rect = new Rect(this.Size);
            drawingContext.DrawRectangle(Brush, null, rect);
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            // An element with no explicit Width or Height reports NaN, so it takes the arranged
            // size here; an explicit size is kept even if layout differs.
            if (double.IsInfinity(Size.Width) || double.IsInfinity(Size.Height) ||
                double.IsNaN(Size.Width) || double.IsNaN(Size.Height))
            {
                Size = finalSize;
            }
            return base.ArrangeOverride(finalSize);
        }
    }
}
