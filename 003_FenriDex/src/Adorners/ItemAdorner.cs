using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace FenriDex.Adorners
{
    /// <summary>
    /// Draws a plain mark around the adorned frame while IsSelected is true.
    /// </summary>
    public class ItemAdorner : Adorner
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ItemAdorner),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public ItemAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // The mark lies over the frame; clicks go through to the frame's Image.
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Drawn in the frame's own units, so the mark follows the frame's size and scale.
            if ((bool)GetValue(IsSelectedProperty))
            {
                drawingContext.DrawRectangle(null, new Pen(Brushes.Orange, 1), new Rect(AdornedElement.RenderSize));
            }
        }
    }
}
