// Stand-in for the grid adorners of the maker's image-correction library, which can't be had: a grid
// over the adorned element, and the same grid with ruler labels.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace PRIVARA.OrderController.Imaging
{
    /// <summary>
    /// Square cells: the paper's long side is split into DivisionStep divisions. The paper, PaperWidth x
    /// PaperHeight in any unit, is stretched over the adorned element.
    /// </summary>
    public class GridAdorner : Adorner
    {
        public GridAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // The grid must not take the clicks meant for the element under it.
            this.IsHitTestVisible = false;
        }

        public int DivisionStep { get; set; }

        public Pen SubGridPen { get; set; }

        public double PaperWidth { get; set; }

        public double PaperHeight { get; set; }

        /// <summary>
        /// The side of a cell in paper units.
        /// </summary>
        protected double CellSize
        {
            get { return Math.Max(this.PaperWidth, this.PaperHeight) / this.DivisionStep; }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var size = this.AdornedElement.RenderSize;
            var scaleX = size.Width / this.PaperWidth;
            var scaleY = size.Height / this.PaperHeight;

            for (int i = 1; i * this.CellSize < this.PaperWidth; i++)
            {
                var x = i * this.CellSize * scaleX;
                drawingContext.DrawLine(this.SubGridPen, new Point(x, 0), new Point(x, size.Height));
            }
            for (int i = 1; i * this.CellSize < this.PaperHeight; i++)
            {
                var y = i * this.CellSize * scaleY;
                drawingContext.DrawLine(this.SubGridPen, new Point(0, y), new Point(size.Width, y));
            }
        }
    }

    /// <summary>
    /// The grid with every tenth line labelled, along the top and left edges, with its distance from
    /// the top left corner in paper units.
    /// </summary>
    public class RulerGridAdorner : GridAdorner
    {
        public RulerGridAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
        }

        public Brush TextBrush { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            var size = this.AdornedElement.RenderSize;
            var scaleX = size.Width / this.PaperWidth;
            var scaleY = size.Height / this.PaperHeight;

            for (int i = 10; i * this.CellSize < this.PaperWidth; i += 10)
            {
                drawingContext.DrawText(this.CreateLabel(i * this.CellSize), new Point(i * this.CellSize * scaleX + 2, 0));
            }
            for (int i = 10; i * this.CellSize < this.PaperHeight; i += 10)
            {
                drawingContext.DrawText(this.CreateLabel(i * this.CellSize), new Point(2, i * this.CellSize * scaleY));
            }
        }

        private FormattedText CreateLabel(double value)
        {
            return new FormattedText(value.ToString("0", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, new Typeface(SystemFonts.MessageFontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), 10, this.TextBrush,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }
    }
}
