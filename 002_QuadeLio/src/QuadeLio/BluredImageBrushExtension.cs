/*
 * Markup extension that builds a VisualBrush showing Source blurred, with a LayerColor rectangle
 * drawn over it. Each ProvideValue call creates a new Image, Rectangle and Grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;

namespace QuadeLio
{
    [System.Windows.Markup.MarkupExtensionReturnType(typeof(VisualBrush))]
    public class BluredImageBrushExtension : System.Windows.Markup.MarkupExtension
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }
        public Color LayerColor { get; set; }
        public double BlurRadius { get; set; }
        public double RenderAtScale { get; set; }

        public BluredImageBrushExtension()
        {
            Source = null;
            Stretch = Stretch.UniformToFill;
            // The defaults are a heavy blur of radius 100, cached at 5% of full resolution, with
            // no tint.
            BlurRadius = 100;
            RenderAtScale = .05;
            LayerColor = Colors.Transparent;
        }

        public BluredImageBrushExtension(ImageSource source, Stretch stretch, double blurRadius, double renderAtScale, Color layerColor)
        {
            Source = source;
            Stretch = stretch;
            BlurRadius = blurRadius;
            RenderAtScale = renderAtScale;
            LayerColor = layerColor;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var img = new Image
            {
                Source = Source,
                Effect = new BlurEffect { Radius = BlurRadius },
                ClipToBounds = true
            };

            // The rectangle is added after the image, so the Grid draws it on top. A
            // semi-transparent LayerColor tints the blurred picture, while the default Transparent
            // leaves it unchanged.
            var layer = new Rectangle {Fill = new SolidColorBrush(LayerColor)};

            var grid = new Grid
            {
                CacheMode = new BitmapCache(RenderAtScale)
            };

            grid.Children.Add(img);
            grid.Children.Add(layer);

            // Stretch applies to the brush content as a whole, not to the Image, which keeps its
            // own default stretch.
            var vb = new VisualBrush(grid)
            {
                Stretch = Stretch
            };

            return vb;
        }
    }
}
