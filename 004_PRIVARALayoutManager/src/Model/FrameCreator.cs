using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.Model
{
    /// <summary>
    /// Makes a frame from a .png: a Page at the png's size in mm (its pixels at its own dpi),
    /// holding one Image named frame1 that fills it, with the png drawn over it.
    /// </summary>
    internal class FrameCreator
    {
        /// <summary>
        /// Full path of the .png.
        /// </summary>
        public string SourcePath { get; set; }

        /// <summary>
        /// The Page made by the last Generate.
        /// </summary>
        public Page Layout { get; private set; }

        public void Generate()
        {
            // Loaded at once, so the file is not left open.
            var png = BitmapFrame.Create(new Uri(SourcePath), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);

            var grid = new Grid();
            grid.Children.Add(new Image
            {
                Name = "frame1",
                Stretch = Stretch.Fill
            });
            // The png is named relative to the .maml beside it, so the folder may move. A relative
            // BitmapImage is not read until it gets a base, and is written back as given. It
            // takes no clicks, so that frame1 under it gets them.
            grid.Children.Add(new Image
            {
                Source = new BitmapImage(new Uri(Path.GetFileName(SourcePath), UriKind.Relative)),
                Stretch = Stretch.Fill,
                IsHitTestVisible = false
            });

            Layout = new Page
            {
                Width = MathExtensions.PixelToMm(png.PixelWidth, png.DpiX),
                Height = MathExtensions.PixelToMm(png.PixelHeight, png.DpiY),
                Content = grid
            };
        }

        /// <summary>
        /// Writes the frame beside the png, as &lt;name&gt;.maml.
        /// </summary>
        public void Save()
        {
            XamlHelper.Save(Path.ChangeExtension(SourcePath, ".maml"), Layout);
        }
    }
}
