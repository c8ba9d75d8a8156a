/*
 * Reads, checks and writes image files through WPF imaging. LoadImage only opens paths that pass
 * the extension check, and SaveImage picks an encoder from the file extension. GetImageSize and
 * GetImageTakenDate open the file only to read the header and metadata. ConvertToWriteableBitmap
 * changes an already loaded bitmap into a given pixel format.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BaseLibrary.Common
{
    static class ImageHelper
    {
        /// <summary>
        /// Entries are lowercase with a leading dot, because IsValidFormat compares them exactly
        /// against a lowercased extension.
        /// </summary>
        static string[] _supportExts = new string[] { ".jpg", ".jpeg", ".bmp",  ".png", ".tif", ".tiff", ".gif" };
        public static string[] SupportExts
        {
            // Returns the shared array itself, so changing its entries changes what IsValidFormat
            // accepts.
            get { return _supportExts; }
        }
        public static bool IsValidFormat(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            // Lowercasing first makes "photo.JPG" give ".jpg" and pass, while "readme" has the
            // empty extension "" and fails.
            string p = path.ToLower();
            string ext = System.IO.Path.GetExtension(p);
            if (!_supportExts.Any(s => { return s == ext; })) return false;
            return true;
        }

        public static void SaveImage(BitmapSource image, string filename)
        {
            string ext = Path.GetExtension(filename).ToLower();
            BitmapEncoder encoder = null;

            // Only bmp, png, jpg and jpeg get an encoder; tif, tiff, gif and any other extension
            // return here without writing a file.
            switch (ext)
            {
                case ".bmp":
                    encoder = new BmpBitmapEncoder(); break;
                case ".png":
                    encoder = new PngBitmapEncoder(); break;
                case ".jpg":
                case ".jpeg":
                    encoder = new JpegBitmapEncoder(); break;
                default:
                    return;
            }

            encoder.Frames.Add(BitmapFrame.Create(image));
            // FileMode.Create replaces any existing file of the same name.
            using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                encoder.Save(stream);
            }
        }

        public static BitmapSource LoadImage(string path)
        {
            if (!IsValidFormat(path)) return null;

            BitmapDecoder decoder =null;
            // UriKind.Absolute makes a relative path throw instead of loading. Only the first
            // frame is returned, so a multi-frame GIF or TIFF yields just its first image.
            decoder = BitmapDecoder.Create(new Uri(path, UriKind.Absolute), BitmapCreateOptions.None, BitmapCacheOption.Default);
            return decoder.Frames[0];
        }

        public static WriteableBitmap ConvertToWriteableBitmap(BitmapSource input, PixelFormat format)
        {
            // A null palette and an alpha threshold of 0 are passed, and the WriteableBitmap is a
            // separate, writable bitmap in the requested format.
            FormatConvertedBitmap converted = new FormatConvertedBitmap(input, format, null, 0);
            return new WriteableBitmap(converted);
        }

        public static System.Windows.Size GetImageSize(string path)
        {
            // Only the header is read; the pixels are not decoded.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var frame = BitmapFrame.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                return new System.Windows.Size(frame.PixelWidth, frame.PixelHeight);
            }
        }

        public static DateTime? GetImageTakenDate(string path)
        {
            // The EXIF date taken, or null when the file has none or cannot be read.
            try
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var frame = BitmapFrame.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    var metadata = frame.Metadata as BitmapMetadata;
                    DateTime date;
                    // DateTaken is a string made with the current culture.
                    if (metadata != null && DateTime.TryParse(metadata.DateTaken, out date))
                    {
                        // The file's time is parsed as given; no time zone conversion is done.
                        return date;
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
