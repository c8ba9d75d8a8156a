/*
 * Draws a set of points over a WPF element and lets the user delete one by clicking near it.
 * Points are stored in the coordinates of OriginSize and scaled to the adorner's current size both
 * when drawing and when hit-testing. Adding to or removing from the assigned collection triggers a
 * redraw.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace PRIVARA.LayoutManager.PrintService.Adorners
{
    internal class PlotAdorner : Adorner
    {
        public Pen PlotPen
        {
            get; set;
        }
        public Brush PlotBrush
        {
            get; set;
        }

        public Size OriginSize
        {
            get;set;
        }

        public PlotAdorner(UIElement adornedElement) : base(adornedElement)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;

            // The pen and the brush share one colour.
            PlotPen = new Pen(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BB00FF33")), 3);
            PlotBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BB00FF33"));
            // PlotSize is the click radius in screen pixels used by SelectNearestPoint, not the
            // drawn size.
            PlotSize = 5;
        }

        private ObservableCollection<Point> plotList;
        public ObservableCollection<Point> PlotList
        {
            get
            {
                return plotList;
            }
            set
            {
                plotList = value;
                // Each assignment attaches a handler that redraws the adorner whenever the
                // collection changes.
                plotList.CollectionChanged += (_, __) =>
                {
                    this.InvalidateVisual();
                };
            }
        }

        public int PlotSize
        {
            get; set;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            var screenWidth = this.ActualWidth;
            var screenHeight = this.ActualHeight;
            if (PlotList == null)
            {
                return;
            }
            foreach (var point in PlotList)
            {
                var drawPoint = new System.Windows.Point();
                // Scaling example: with OriginSize 1000x500 and an actual size of 500x250, the
                // point (200,100) is drawn at (100,50).
                drawPoint.X = point.X / OriginSize.Width * screenWidth;
                drawPoint.Y = point.Y / OriginSize.Height * screenHeight;
                // Each point is a filled circle of fixed radius 3 with no outline.
                drawingContext.DrawEllipse(PlotBrush, null, drawPoint, 3, 3);
            }
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            var point = e.MouseDevice.GetPosition(this);
            var target = this.SelectNearestPoint(point);
            if (target.HasValue)
            {
                // Removing the point from the collection triggers a redraw through the
                // CollectionChanged handler.
                this.PlotList.Remove(target.Value);
            }
        }

        /// <summary>
        /// Returns the stored point nearest to the click, among those whose scaled position is less
        /// than PlotSize pixels away; for example, with PlotSize 5, points at distances 3 and 4
        /// give the one at 3. First throws when none qualify, and the catch turns that into null.
        /// The result is in original coordinates, so Remove can find it in the list.
        /// </summary>
        public Point? SelectNearestPoint(Point pt)
        {
            if (PlotList == null)
            {
                return null;
            }
            var width = this.ActualWidth;
            var height = this.ActualHeight;

            try
            {
                var ret = PlotList.Select(o =>
                {
                    var pnt = new Point();
                    pnt.X = o.X / OriginSize.Width * width;
                    pnt.Y = o.Y / OriginSize.Height * height;
                    return new { o = o, Length = (pnt - pt).Length };
                })
                .Where(o => o.Length < PlotSize)
                .OrderBy(o => o.Length)
                .Select(o => o.o)
                .First();

                return ret;
            }
            catch
            {
                return null;
            }
        }
    }
}
