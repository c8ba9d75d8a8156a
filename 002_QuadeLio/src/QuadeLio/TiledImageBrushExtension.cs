/*
 * Markup extension that repeats Source across the filled area at its natural size, with tiles
 * starting from the top-left corner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;

namespace QuadeLio
{
    [MarkupExtensionReturnType(typeof(ImageBrush))]
    public class TiledImageBrushExtension : MarkupExtension
    {
        public TiledImageBrushExtension() { Source = null; }
        public TiledImageBrushExtension(ImageSource source) { Source = source; }

        public ImageSource Source { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var brush = new ImageBrush(Source);
            brush.Stretch = Stretch.None;
            brush.TileMode = TileMode.Tile;
            brush.ViewportUnits = BrushMappingMode.Absolute;
            // Absolute viewport units make each tile exactly Source.Width by Source.Height in
            // device-independent units. Source must be set before ProvideValue, because it is
            // dereferenced here.
            brush.Viewport = new Rect(0, 0, Source.Width, Source.Height);
            return brush;
        }
    }
}
