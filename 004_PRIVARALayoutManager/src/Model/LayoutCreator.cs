using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PRIVARA.LayoutManager.Model
{
    /// <summary>
    /// Makes a layout: a Page without a size of its own, so that it takes the paper's, split into
    /// Columns x Rows equal cells, each holding an Image named frame1, frame2, ... row by row.
    /// The bool resource IsJustification tells the renderer whether frames are fitted to the whole
    /// cell (true) or keep their own aspect within it (false).
    /// </summary>
    internal class LayoutCreator
    {
        public int Columns { get; set; }

        public int Rows { get; set; }

        public bool IsJustification { get; set; }

        /// <summary>
        /// The Page made by the last Generate.
        /// </summary>
        public Page Layout { get; private set; }

        public void Generate()
        {
            // The white ground shows between frames; a transparent one would print black.
            var grid = new Grid { Background = Brushes.White };
            for (var column = 0; column < Columns; column++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            for (var row = 0; row < Rows; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
            }

            for (var row = 0; row < Rows; row++)
            {
                for (var column = 0; column < Columns; column++)
                {
                    var image = new Image
                    {
                        Name = "frame" + (grid.Children.Count + 1),
                        Stretch = IsJustification ? Stretch.Fill : Stretch.Uniform
                    };
                    Grid.SetRow(image, row);
                    Grid.SetColumn(image, column);
                    grid.Children.Add(image);
                }
            }

            var page = new Page { Content = grid };
            page.Resources.Add("IsJustification", IsJustification);
            Layout = page;
        }

        /// <summary>
        /// A thumbnail of the generated layout on 152 x 102 paper, 120 pixels on the longer side,
        /// with the placeholder picture in every frame.
        /// </summary>
        public ImageSource Render()
        {
            var grid = (Grid)Layout.Content;
            var images = grid.Children.OfType<Image>().ToList();
            foreach (var image in images)
            {
                image.Source = new BitmapImage(new Uri("pack://application:,,,/FenriDex;component/Images/generic_picture.png"));
            }

            var size = new Size(152, 102);
            grid.Measure(size);
            grid.Arrange(new Rect(size));
            grid.UpdateLayout();

            // A dpi of 96 * scale draws the unscaled layout into the smaller bitmap.
            var scale = 120 / Math.Max(size.Width, size.Height);
            var bitmap = new RenderTargetBitmap(
                (int)(size.Width * scale), (int)(size.Height * scale), 96 * scale, 96 * scale, PixelFormats.Pbgra32);
            bitmap.Render(grid);

            // The saved layout must not keep the placeholders.
            foreach (var image in images)
            {
                image.Source = null;
            }

            return bitmap;
        }

        public static bool GetJustificationInfo(FrameworkElement layout)
        {
            return (bool)(layout.TryFindResource("IsJustification") ?? false);
        }

        public static int GetRowInfo(FrameworkElement layout)
        {
            return ((Grid)((Page)layout).Content).RowDefinitions.Count;
        }

        public static int GetColumnInfo(FrameworkElement layout)
        {
            return ((Grid)((Page)layout).Content).ColumnDefinitions.Count;
        }
    }
}
