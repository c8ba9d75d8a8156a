// Stand-in for the photo controller of the maker's image-correction library, which can't be had.
// It decodes the photo with the WPF decoders and places it in its frame for real; it applies no
// correction: EditedImage is the decoded photo itself, and the correction parameters are only kept.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Numerics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PRIVARA.OrderController.Imaging
{
    public class ImageSourceController : NotificationObject
    {
        public enum VaridationType
        {
            Clamp,
        }

        public enum CopyParameterOptions
        {
            All,
        }

        /// <summary>
        /// The colour space of the images this stand-in makes. They are the decoded photos, uncorrected,
        /// so it is sRGB: the context that WPF gives Bgr24.
        /// </summary>
        public static ColorContext AdobeColorContext
        {
            get { return new ColorContext(PixelFormats.Bgr24); }
        }

        /// <summary>
        /// The turn, in degrees, that lays a portrait photo on its long side.
        /// </summary>
        public static int AutoRotationAngle
        {
            get { return 270; }
        }

        public ImageSourceController()
        {
            this.Parameter = new CorrectionParam();
            this.RedEyeList = new ObservableCollection<Point>();
            this.Transform = TransformData.NotInitialized;
            this.Count = 1;
            this.Orientation = 1;
        }

        /// <summary>
        /// The longest side, in pixels, that the photo is decoded at.
        /// </summary>
        public int MaxPixelSize { get; set; }

        public bool UseFixedInputDpi { get; set; }

        /// <summary>
        /// The resolution at which the frame is measured in pixels for the placement.
        /// </summary>
        public double InputDpi { get; set; }

        public Uri Path { get; set; }

        /// <summary>
        /// The frame's size in thousandths of a millimetre.
        /// </summary>
        public Size PaperSize { get; set; }

        public bool EditedImageOnly { get; set; }

        public bool ImageForViewDisabled { get; set; }

        public VaridationType VaridationMode { get; set; }

        public PixelFormat ViewFormat { get; set; }

        public bool UseThumbnail { get; set; }

        public bool UseIntermediateImage { get; set; }

        private CorrectionParam parameter;
        /// <summary>
        /// A change of any value inside the parameters sets Dirty.
        /// </summary>
        public CorrectionParam Parameter
        {
            get { return this.parameter; }
            set
            {
                if (this.parameter != null)
                {
                    this.parameter.PropertyChanged -= this.OnParameterChanged;
                }
                SetProperty(ref this.parameter, value);
                if (this.parameter != null)
                {
                    this.parameter.PropertyChanged += this.OnParameterChanged;
                }
            }
        }

        /// <summary>
        /// Red-eye points in pixels of the photo at its full size.
        /// </summary>
        public ObservableCollection<Point> RedEyeList { get; set; }

        /// <summary>
        /// The photo's turn in the frame, in degrees.
        /// </summary>
        public int Rotate { get; set; }

        public TransformData Transform { get; set; }

        public bool Dirty { get; set; }

        private int count;
        /// <summary>
        /// The print count.
        /// </summary>
        public int Count
        {
            get { return this.count; }
            set { SetProperty(ref this.count, value); }
        }

        private BitmapSource originalImage;
        /// <summary>
        /// The decoded photo. Its pixel size is limited by MaxPixelSize, and its Width and Height are
        /// the photo's full pixel size, so that placements and red-eye points do not depend on the
        /// size it was decoded at.
        /// </summary>
        public BitmapSource OriginalImage
        {
            get { return this.originalImage; }
            private set { SetProperty(ref this.originalImage, value); }
        }

        /// <summary>
        /// The photo as corrected: the stand-in corrects nothing, so it is OriginalImage.
        /// </summary>
        public BitmapSource EditedImage { get; private set; }

        /// <summary>
        /// The photo's EXIF orientation (1 when it has none).
        /// </summary>
        public int Orientation { get; private set; }

        public bool IsPortraitPaper
        {
            get { return this.PaperSize.Height > this.PaperSize.Width; }
        }

        /// <summary>
        /// The frame laid on its long side, in thousandths of a millimetre. The default placement is
        /// worked out in it, with Rotate as it is before the callers add 90 degrees for a portrait frame;
        /// that quarter turn then turns frame and photo together.
        /// </summary>
        public Size RenderingSize
        {
            get { return this.IsPortraitPaper ? new Size(this.PaperSize.Height, this.PaperSize.Width) : this.PaperSize; }
        }

        /// <summary>
        /// The photo as placed in the frame: turned by Rotate, scaled and turned by
        /// Transform.TransVector, moved by Transform.OffsetPoint, clipped to the frame.
        /// </summary>
        public ImageSource Drawing
        {
            get
            {
                var image = new DrawingImage(this.CreatePlacement());
                image.Freeze();
                return image;
            }
        }

        /// <summary>
        /// Decodes the photo at Path. With autoRotate, a portrait photo is turned by AutoRotationAngle
        /// and any other is not turned. A NotInitialized Transform becomes the default placement.
        /// </summary>
        public void LoadImage(bool autoRotate)
        {
            var decoder = BitmapDecoder.Create(this.Path, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            var frame = decoder.Frames[0];
            this.Orientation = ReadOrientation(frame);

            BitmapSource decoded = frame;
            var scale = (double)this.MaxPixelSize / Math.Max(frame.PixelWidth, frame.PixelHeight);
            if (scale < 1.0)
            {
                decoded = new TransformedBitmap(frame, new ScaleTransform(scale, scale));
            }

            // Copied out with a resolution that makes Width and Height the full pixel size.
            var stride = (decoded.PixelWidth * decoded.Format.BitsPerPixel + 7) / 8;
            var pixels = new byte[stride * decoded.PixelHeight];
            decoded.CopyPixels(pixels, stride, 0);
            var bitmap = BitmapSource.Create(decoded.PixelWidth, decoded.PixelHeight,
                96.0 * decoded.PixelWidth / frame.PixelWidth, 96.0 * decoded.PixelHeight / frame.PixelHeight,
                decoded.Format, decoded.Palette, pixels, stride);
            bitmap.Freeze();

            this.OriginalImage = bitmap;
            this.EditedImage = bitmap;

            if (autoRotate)
            {
                this.Rotate = bitmap.PixelHeight > bitmap.PixelWidth ? AutoRotationAngle : 0;
            }

            if (this.Transform.IsNotInitialized)
            {
                var size = this.RenderingSize;
                var transform = TransformData.Identity;
                transform.TransVector = TransformData.CalculateDefaultScaling(this.Rotate, bitmap.Width, bitmap.Height,
                    size.Width / 25400.0 * this.InputDpi, size.Height / 25400.0 * this.InputDpi, false);
                this.Transform = transform;
            }
        }

        /// <summary>
        /// Makes EditedImage again from the parameters. The stand-in corrects nothing and works out
        /// Drawing when it is read, so there is nothing to make again.
        /// </summary>
        public void UpdateImage()
        {
        }

        /// <summary>
        /// A copy of the whole state. The copy shares the decoded, frozen images and has its own
        /// parameters, red-eye points and placement.
        /// </summary>
        public object Clone()
        {
            var copy = (ImageSourceController)this.CloneWithoutListeners();
            var param = new CorrectionParam();
            param.Copy(this.Parameter);
            copy.parameter = null;
            copy.Parameter = param;
            copy.RedEyeList = new ObservableCollection<Point>(this.RedEyeList);
            copy.Transform = (TransformData)this.Transform.Clone();
            return copy;
        }

        /// <summary>
        /// Copies the parameters, red-eye points, rotation, placement and print count of source.
        /// All is the only option.
        /// </summary>
        public void CopyParameters(ImageSourceController source, CopyParameterOptions options)
        {
            this.Parameter.Copy(source.Parameter);
            this.RedEyeList = new ObservableCollection<Point>(source.RedEyeList);
            this.Rotate = source.Rotate;
            this.Transform = (TransformData)source.Transform.Clone();
            this.Count = source.Count;
        }

        /// <summary>
        /// Waits for the correction running in the background. The stand-in runs nothing in the
        /// background, so there is nothing to wait for: it returns true at once and never calls
        /// completed, which is for a correction that finishes later.
        /// </summary>
        public bool WaitForCorrecting(bool cancel, Action completed)
        {
            return true;
        }

        /// <summary>
        /// Finds red eyes and adds them to RedEyeList, at most max of them. No detector is rebuilt in
        /// the stand-in, so it adds no points.
        /// </summary>
        public void DetectAndSetRedEyePoint(int max)
        {
        }

        /// <summary>
        /// Renders the placement to a bitmap of the frame at dpi. Rotate turns the photo inside the
        /// frame and the frame itself is never turned, so the bitmap holds what Drawing shows: no
        /// caller turns it afterwards.
        /// </summary>
        public ComposableImage ToComposableImageWithoutRotate(int dpi)
        {
            var pixelWidth = (int)Math.Round(this.PaperSize.Width / 25400.0 * dpi);
            var pixelHeight = (int)Math.Round(this.PaperSize.Height / 25400.0 * dpi);
            // From pixels at InputDpi to device-independent units.
            var toDip = 96.0 / this.InputDpi;

            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                dc.PushTransform(new ScaleTransform(toDip, toDip));
                dc.DrawDrawing(this.CreatePlacement());
                dc.Pop();
            }
            var bitmap = new RenderTargetBitmap(pixelWidth, pixelHeight, dpi, dpi, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            bitmap.Freeze();
            return new ComposableImage(bitmap);
        }

        private void OnParameterChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Dirty = true;
        }

        /// <summary>
        /// The placement in pixels at InputDpi, with the frame from (0, 0) to its size. A transparent
        /// rectangle over the whole frame keeps the drawing's bounds at the frame where the photo does
        /// not cover it.
        /// </summary>
        private DrawingGroup CreatePlacement()
        {
            var frame = new Rect(0, 0, this.PaperSize.Width / 25400.0 * this.InputDpi, this.PaperSize.Height / 25400.0 * this.InputDpi);
            var photo = this.EditedImage;

            // Rotate and TransVector as one complex factor; the offset, in mm, is from the frame's centre.
            var factor = Complex.FromPolarCoordinates(1.0, this.Rotate * Math.PI / 180.0) * this.Transform.TransVector;
            var offset = this.Transform.OffsetPoint * (this.InputDpi / 25.4);
            var matrix = new Matrix(factor.Real, factor.Imaginary, -factor.Imaginary, factor.Real,
                frame.Width / 2 + offset.Real, frame.Height / 2 + offset.Imaginary);

            var group = new DrawingGroup();
            using (var dc = group.Open())
            {
                dc.PushClip(new RectangleGeometry(frame));
                dc.DrawRectangle(Brushes.Transparent, null, frame);
                dc.PushTransform(new MatrixTransform(matrix));
                dc.DrawImage(photo, new Rect(-photo.Width / 2, -photo.Height / 2, photo.Width, photo.Height));
                dc.Pop();
                dc.Pop();
            }
            group.Freeze();
            return group;
        }

        private static int ReadOrientation(BitmapFrame frame)
        {
            try
            {
                var metadata = frame.Metadata as BitmapMetadata;
                var value = metadata == null ? null : metadata.GetQuery("System.Photo.Orientation");
                return value == null ? 1 : Convert.ToInt32(value);
            }
            catch (NotSupportedException)
            {
                // Formats without this metadata (BMP, GIF, ...) have no orientation.
                return 1;
            }
        }
    }

    /// <summary>
    /// A placement rendered to a bitmap.
    /// </summary>
    public class ComposableImage
    {
        private readonly BitmapSource bitmap;

        public ComposableImage(BitmapSource bitmap)
        {
            this.bitmap = bitmap;
        }

        public BitmapSource ToBitmapSource()
        {
            return this.bitmap;
        }
    }
}
