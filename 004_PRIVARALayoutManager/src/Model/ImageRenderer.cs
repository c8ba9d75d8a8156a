/*
 * Renders a list of pages to image files and records them in a DPOF print order through a
 * DpofWriter. RenderAsync walks PageList in order: for each page it adds an order entry, renders
 * the page with RenderPage, encodes the bitmap with FileOut to the path the entry returned, and
 * reports percentage progress. RenderPage either renders a page's single frame directly or loads
 * the page layout, lays out placeholder items and renders each visible frame at its measured size.
 * RenderFrame builds one frame from its photos and texts, taking the decode resolution from
 * GetMagnify. The writer's order file is written only after the last page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BaseLibrary.Common;
using DpofLibrary;
using PRIVARA.OrderController.Imaging;
using PRIVARA.OrderController.Logging;
using FenriDex;
using FenriDex.Model;

namespace PRIVARA.LayoutManager.Model
{
    /// <summary>
    /// One progress report; RenderAsync fills CurrentValue with a percentage between 0 and 100 and
    /// Message with a status text.
    /// </summary>
    class RenderWorkProgressInfo
    {
        public RenderWorkProgressInfo(int current, string message)
        {
            CurrentValue = current;
            Message = message;
        }

        public int CurrentValue { get; set; }

        public string Message { get; set; }

    } 

    /// <summary>
    /// 指定したエディタ領域のデータでレンダリングするためのクラス
    /// </summary>
    class ImageRenderer
    {
        /// <summary>
        /// Chooses how RenderFrame sizes a frame: Free for a page with no layout file,
        /// Justification when the layout's IsJustification resource is true, ImageSize otherwise.
        /// GetMagnify and GetImageVM branch on it.
        /// </summary>
        private enum LayoutType
        {
            Free,
            Justification,
            ImageSize
        }

        /// <summary>
        /// RenderAsync enumerates this three times (FirstOrDefault, Count and foreach), so it must
        /// give the same pages in the same order each time.
        /// </summary>
        public IEnumerable<LayoutData> PageList
        {
            get;
            set;
        }

        public DpofWriter DpofWriter
        {
            get; set;
        }

        public ImageRenderer(DpofWriter writer, IEnumerable<LayoutData> pages)
        {
            DpofWriter = writer;
            this.PageList = pages;
        }

        /// <summary>
        /// Returns true only when every page ran without an exception and the order file was
        /// written. Cancellation and any other exception are caught and logged and give false, so
        /// callers learn of a failure only from the result and the last progress message.
        /// </summary>
        public async Task<bool> RenderAsync(IProgress<RenderWorkProgressInfo> progress, CancellationToken token)
        {
            int count = 0;
            bool result = false;
            // Only the first page's PresetIndex is read; all pages share one header and one print
            // channel.
            int id = this.PageList.FirstOrDefault().PresetIndex;
            DpofWriter writer = this.DpofWriter;

            // The header is replaced on every call and stamped with the current local time.
            writer.Header = new DpofHeaderSection()
            {
                Revision = "01.00",
                Creater = "IXVOMEX MIVOLIX",
                CreaterVersion = "01.00",
                DateTime = DateTime.Now,
                VenderName = "IXVOMEX MIVOLIX",
                VenderVersion = "01.00",
                PrintChannel = id,
                Description = String.Empty
            };

            try
            {
                int total = this.PageList.Count();
                count = 0;

                foreach (var page in this.PageList)
                {
                    // Each page gets a new StaTaskSchedulerEx created with 1, which is disposed
                    // once that page's task has finished, so no page's WPF objects are created on
                    // the previous page's scheduler.
                    using (var sche = new StaTaskSchedulerEx(1))
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            // Cancellation is checked only here, before a page starts, so a page
                            // already being rendered runs to the end. The token is not passed to
                            // StartNew, so the exception faults the task and the await rethrows it
                            // into the OperationCanceledException handler.
                            token.ThrowIfCancellationRequested();

                            // count is read before its increment at the end of the task, so the
                            // first page writes 0000.jpg with ProductID 1 and the eighth writes
                            // 0007.jpg with ProductID 8.
                            var f = String.Format("{0}.jpg", count.ToString("0000"));

                            var item = writer.AddImage(new DpofJobSection()
                            {
                                ProductID = count + 1,
                                PrintType = "STD",
                                Quantity = page.Copies,
                                Format = "JFIF",
                                OriginalImagePath = f,
                                VenderName = "IXVOMEX MIVOLIX",
                                VenderVersion = "01.00",
                                Description = string.Empty,
                            }, AddImageType.PlaceHolder);

                            // Runs on the scheduler's thread, which is where RenderPage creates
                            // and lays out its WPF elements.
                            var bmp = this.RenderPage(page);

                            if (bmp != null)
                            {
                                // The value returned by AddImage is the output path, so the order
                                // entry is added before the image exists; a page whose render
                                // returns null keeps its entry with no file. A failed write ends
                                // the job as a failure.
                                if (!this.FileOut(bmp, item, null))
                                    throw new System.IO.IOException("Failed to write " + item);
                            }

                            // The counter advances even when RenderPage returned null, so file
                            // names and ProductIDs stay one per page.
                            count++;

                            // With 4 pages, the report after the third page is (int)(3 / 4 * 100)
                            // = 75; the cast truncates, so 2 of 3 pages reports 66.
                            if (progress != null)
                                progress.Report(new RenderWorkProgressInfo((int)(((double)count / (double)total) * 100), "処理中"));
                        }, CancellationToken.None, TaskCreationOptions.None, sche);
                    }

                    // Forces a collection after each page, with finalizers run between the two
                    // passes so that objects they release go in the second pass. This keeps one
                    // page's large bitmaps from piling up behind the next.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }

                // The order file is written only after every page; a cancel or error skips it, and
                // a failed write ends the job as a failure.
                if (!writer.Write())
                    throw new System.IO.IOException("Failed to write the order");

                if (progress != null)
                    progress.Report(new RenderWorkProgressInfo(100, "完了"));

                result = true;
            }
            catch (OperationCanceledException)
            {
                // A cancel is logged at Info level and sends no progress report, unlike the error
                // path below, which reports 100 with a failure message.
                PRIVARA.OrderController.Logging.Log.OutputLog(LogLevel.Info, "Render process is canceled");          
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                result = false;
            }

            catch (Exception e)
            {
                // Every other failure ends here, including the IOExceptions thrown above for a
                // failed image or order write.
                PRIVARA.OrderController.Logging.Log.OutputLog(LogLevel.Error, "Failed to Rendering.");
                PRIVARA.OrderController.Logging.Log.OutputLog(LogLevel.Error, e);

                if (progress != null)
                {
                    progress.Report(new RenderWorkProgressInfo(100, "Failed to Rendering"));
                }

                result = false;
            }

            return result;
        }

        /// <summary>
        /// A page without LayoutPath is its first frame rendered on its own at fixed dpi. Otherwise
        /// the layout is loaded, one item view model is bound per frame, the layout is measured,
        /// and each frame that overlaps the page is rendered to fit its item. The page is then
        /// rendered as a whole.
        /// </summary>
        public BitmapSource RenderPage(LayoutData page)
        {
            if (page.LayoutPath == null)
            {
                // Only the first frame is used on this path; any further entries in FrameDataList
                // are ignored.
                var frame = page.FrameDataList.FirstOrDefault();
                var image = this.RenderFrame(frame, LayoutType.Free, Size.Empty, true);
                if (frame.IsRotated)
                    image = new TransformedBitmap(image, new RotateTransform(-90));

                return image;
            }

            var layout = new Layout()
            {
                PageWidth = page.Width,
                PageHeight = page.Height
            };
            layout.LoadLayout(page.LayoutPath);

            var svm = new LayoutViewModel();
            svm.LayoutWidth = page.Width;
            svm.LayoutHeight = page.Height;
            svm.ImageList = new System.Collections.ObjectModel.ObservableCollection<ImageItemViewModel>();

            // The layout marks justification with a resource named IsJustification; when that
            // resource is missing, false is used.
            bool isJustify = (bool)(layout.OriginalLayout.TryFindResource("IsJustification") ?? false);
            foreach (var item in page.FrameDataList)
            {
                var im = new ImageItemViewModel()
                {
                    ShowEmptyImage = false
                };
                svm.ImageList.Add(im);

                // In justification mode items start with no source. Otherwise each gets a blank
                // placeholder from CreateDummyImage, turned like the frame, so the layout pass can
                // size the item before the real image exists.
                if (!isJustify)
                {
                    var dummy = CreateDummyImage(item);
                    if (item.IsRotated)
                        dummy = new TransformedBitmap(dummy, new RotateTransform(-90));
                    im.Source = dummy;
                }
            }

            layout.ViewModel = svm;
            // UpdateLayout forces a layout pass now, so the ActualWidth, ActualHeight and
            // positions read in the next loop are filled in.
            layout.BindProperties(false, false);
            layout.OriginalLayout.UpdateLayout();

            // Zip pairs each frame with the view model added for it in the loop above; both
            // sequences have one entry per frame.
            var itemPairs = page.FrameDataList.Zip(svm.ImageList, (first, second) => new { first, second });

            foreach (var item in itemPairs)
            {

                var size = new Size(
                    item.second.OriginalItem.ActualWidth,
                    item.second.OriginalItem.ActualHeight);

                var mode = isJustify ? LayoutType.Justification : LayoutType.ImageSize;
                // Justification uses the item's measured size as is; the other mode scales it with
                // GetAutoLayoutSize from content units to page units.
                Size layoutedSize = isJustify ? size : this.GetAutoLayoutSize(layout.OriginalLayout, item.second.OriginalItem);

                // The item's top-left corner is mapped into layout coordinates and its rectangle
                // is tested against the page. An item that lies wholly outside the page is not
                // rendered and keeps its placeholder or empty source.
                var loc = item.second.OriginalItem.TransformToAncestor(layout.OriginalLayout).Transform(new Point(0, 0));
                var r = new Rect(loc, new Size(item.second.OriginalItem.ActualWidth, item.second.OriginalItem.ActualHeight));
                var exist = r.IntersectsWith(new Rect(0, 0, layout.PageWidth, layout.PageHeight));

                if (exist)
                {
                    BitmapSource frameImage = null;
                    // Each frame is rendered on its own one-thread scheduler and waited for
                    // synchronously. RenderFrame returns a frozen bitmap, and a frozen bitmap can
                    // be used on this thread even though it was made on the other one.
                    using (var sche = new StaTaskSchedulerEx(1))
                    {
                        Task.Factory.StartNew(() =>
                        {
                            frameImage = this.RenderFrame(item.first, mode, layoutedSize, false);
                        }, CancellationToken.None, TaskCreationOptions.None, sche).Wait();
                    }

                    if (item.first.IsRotated)
                    {
                        frameImage = new TransformedBitmap(frameImage, new RotateTransform(-90));
                        // The rotated wrapper is frozen too, so ClonePixelData can read it here.
                        frameImage.Freeze();
                    }

                    // The copy holds its own pixel buffer, frozen. ClonePixelData returns null
                    // when the copy fails, which leaves the item with no source.
                    var clone = this.ClonePixelData(frameImage);

                    item.second.Source = clone;
                }
            }

            Trace.WriteLine("rendering layouted page");
            layout.OriginalLayout.UpdateLayout();

            // Frees the frame renders and controllers before the memory-heavy page render.
            System.GC.Collect();
            GC.WaitForPendingFinalizers();
            System.GC.Collect();

            // Unlike in RenderFrame, the scale here is 1.0; each frame's magnify was already
            // applied when that frame was rendered.
            return layout.Render(true, 360, 1.0);
        }

        /// <summary>
        /// Makes a 100×100 Bgr24 bitmap whose pixels are left as created; only its size matters.
        /// The dpi is set so that its size in device-independent units matches the frame. With
        /// FrameWidth 50 the horizontal dpi is 100 / 50 * 96 = 192, and 100 pixels at 192 dpi
        /// measure 100 * 96 / 192 = 50 units.
        /// </summary>
        private static BitmapSource CreateDummyImage(FrameData frame)
        {
            int size = 100;
            var image = new WriteableBitmap(size, size, size / frame.FrameWidth * 96, size / frame.FrameHeight * 96, PixelFormats.Bgr24, null);

            return image;
        }

        /// <summary>
        /// The copy has the same size, dpi and format as origin, so stride × height of the back
        /// buffer holds exactly the pixels CopyPixels writes. Any failure is logged and yields null
        /// instead of an exception.
        /// </summary>
        private BitmapSource ClonePixelData(BitmapSource origin)
        {
            WriteableBitmap copy = new WriteableBitmap(origin.PixelWidth, origin.PixelHeight, origin.DpiX, origin.DpiY, origin.Format, null);

            try
            {
                copy.Lock();
                var backBufferPtr = copy.BackBuffer;

                origin.CopyPixels(new Int32Rect(0, 0, origin.PixelWidth, origin.PixelHeight), backBufferPtr, copy.BackBufferStride * copy.PixelHeight, copy.BackBufferStride);

                copy.Unlock();
                copy.Freeze();
            }
            catch (Exception e)
            {
                Log.OutputLog(LogLevel.Error, e.Message);
                copy = null;
            }

            return copy;
        }

        /// <summary>
        /// Loads the frame's layout, adds one item per photo and one per text, lays it out and
        /// renders it at 360 scaled by magnify, then returns a frozen Bgr24 bitmap. magnify is
        /// recomputed for every photo, so the render uses the value from the last non-null photo,
        /// or 1 when there is none.
        /// </summary>
        private BitmapSource RenderFrame(FrameData frame, LayoutType layoutType, Size layoutedSize, bool isFixedDpi = false)
        {
            var layout = new Layout()
            {
                PageWidth = 152,
                PageHeight = 102
            };

            layout.LoadLayout(frame.FramePath);
            layout.SetPreviewItemInvisible();
            var type = layout.Type;

            var svm = new PrintService.ViewModel.EditableLayoutViewModel();
            svm.LayoutWidth = frame.FrameWidth;
            svm.LayoutHeight = frame.FrameHeight;
            double magnify = 1;
            svm.ImageList = new System.Collections.ObjectModel.ObservableCollection<ImageItemViewModel>();
            // コメントをロードします
            svm.FrameComment = frame.FrameComment;
            // 印刷日付をロードしします
            svm.FrameDateTime = frame.FrameDateTime;

            // 写真をロードしします
            foreach (var photo in frame.PhotoList)
            {
                // A null photo still gets an entry, with no image, so the list keeps one item per
                // photo position.
                if (photo == null)
                {
                    svm.ImageList.Add(
                        new PrintService.ViewModel.EditableLayoutItemViewModel()
                        {
                            ImgSource = null,
                            FrameWidth = 152,
                            FrameHeight = 102
                        });
                    continue;
                }

                magnify = this.GetMagnify(layoutType, type, new Size(svm.LayoutWidth, svm.LayoutHeight), layoutedSize, photo.PhotoPath);
                var frameSize = photo.Param.FrameSize;

                var w = frameSize.Width;
                var h = photo.Param.FrameSize.Height;

                var max = Properties.Settings.Default.MaxRenderingPixelSize;
                // The decode limit is the longer frame side converted by MmToPixel at 360, times
                // 2, times magnify, capped at MaxRenderingPixelSize. For example, a side that
                // converts to 1200 with magnify 1.5 gives 3600, which is cut to the setting if the
                // setting is smaller.
                var half = Math.Max(w, h);
                half = MathExtensions.MmToPixel(half, 360) * 2.0 * magnify;
                half = Math.Min(half, max);
                Trace.WriteLine(String.Format("max decode size = {0}", half));

                var img = new ImageSourceController();
                img.MaxPixelSize = (int)half;
                img.Parameter.Step = ImageCorrectionStep.Preview;
                img.UseFixedInputDpi = false;
                img.InputDpi = 360.0;
                img.Path = new Uri(photo.PhotoPath, UriKind.Absolute);
                img.PaperSize = new Size(w * 1000.0, h * 1000.0);
                img.EditedImageOnly = true;
                img.ImageForViewDisabled = true;
                img.Parameter.Copy(photo.Param.Param);
                // Manual red-eye correction is switched on only when the photo has stored red-eye
                // points.
                if (photo.Param.RedeyePointList.Count != 0)
                {
                    img.Parameter.Pivo.ManualCorrect = true;
                    img.RedEyeList = photo.Param.RedeyePointList;
                }
                img.Rotate = photo.Param.Rotate;
                img.Transform = (photo.Param.Transform.Clone()) as TransformData;
                img.LoadImage(false);

                // The view model type depends on the layout mode; see GetImageVM.
                var i = this.GetImageVM(layoutType, img, w, h);

                svm.ImageList.Add(i);
            }

            svm.TextList = new System.Collections.ObjectModel.ObservableCollection<TextItemViewModel>();
            foreach (var item in frame.TextList)
            {
                svm.TextList.Add(new TextItemViewModel(item));
            }

            layout.ViewModel = svm;
            layout.BindProperties(false, true);
            layout.OriginalLayout.UpdateLayout();

            System.GC.Collect();
            GC.WaitForPendingFinalizers();
            System.GC.Collect();

            // In trial mode a watermark image from the application's resources is set on the
            // layout before it is rendered.
            if (AppUtility.IsTrial())
            {
                BitmapImage trialImgSource = new BitmapImage(new Uri("pack://application:,,,/PrireMex;component/Assets/Images/watermark.png"));
                layout.Watermark = trialImgSource;
            }

            var bmp = layout.Render(isFixedDpi, 360, magnify);
            // Converted to Bgr24 and frozen, so every frame leaves in one pixel format and can be
            // used from threads other than the one it was created on.
            var convBitmap = new FormatConvertedBitmap(bmp, PixelFormats.Bgr24, null, 1);
            convBitmap.Freeze();
            return convBitmap;
        }

        /// <summary>
        /// Free mode gets a finished bitmap composed at 360 without rotation. The other modes pass
        /// the image controller itself to an editable item, together with the frame size.
        /// </summary>
        private FenriDex.ImageItemViewModel GetImageVM(LayoutType layoutType, ImageSourceController img, double width, double height)
        {
            ImageItemViewModel i = null;

            if (layoutType == LayoutType.Free)
            {
                var dummybmp = img.ToComposableImageWithoutRotate(360);
                var bmp = dummybmp.ToBitmapSource();

                i = new ImageItemViewModel()
                {
                    Source = bmp,
                    FrameWidth = width,
                    FrameHeight = height,
                };
            }
            else
            {
                i = new PrintService.ViewModel.EditableLayoutItemViewModel()
                {
                    ImgSource = img,
                    FrameWidth = width,
                    FrameHeight = height
                };
            }

            return i;
        }

        /// <summary>
        /// Encodes bmp to path and reports the outcome as a bool instead of throwing.
        /// FileMode.CreateNew makes a file that already exists at path a failure. Colours are
        /// converted from the controller's AdobeColorContext to the given profile or, when none is
        /// given, to a plain Bgr24 context. The encoder is chosen by the lower-cased extension; any
        /// extension other than bmp, png, jpeg, jpg, tif or tiff throws, and the exception is
        /// logged and turned into false.
        /// </summary>
        public bool FileOut(BitmapSource bmp, string path, Uri profilePath = null)
        {
            try
            {
                using (var fs = new System.IO.FileStream(path, System.IO.FileMode.CreateNew))
                {
                    var proColorContext = (profilePath != null) ? new ColorContext(profilePath) : new ColorContext(PixelFormats.Bgr24);
                    var conv = new ColorConvertedBitmap(bmp, ImageSourceController.AdobeColorContext, proColorContext, PixelFormats.Bgr24);

                    var ext = System.IO.Path.GetExtension(path).ToLower();
                    BitmapEncoder enc = null;

                    switch (ext)
                    {
                        case ".bmp":
                            enc = new BmpBitmapEncoder();
                            break;
                        case ".png":
                            enc = new PngBitmapEncoder();
                            break;
                        case ".jpeg":
                        case ".jpg":
                            enc = new JpegBitmapEncoder();
                            break;
                        case ".tif":
                        case ".tiff":
                            enc = new TiffBitmapEncoder();
                            break;
                        default:
                            throw new Exception("format exception");
                    }
                    enc.Frames.Add(BitmapFrame.Create(conv));
                    enc.Save(fs);
                }
            }
            catch (Exception e)
            {
                PRIVARA.OrderController.Logging.Log.OutputLog(PRIVARA.OrderController.Logging.LogLevel.Error, e);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Scales the item's size by the ratio of the page's size to its content's size, so root
        /// must be a Page whose Content is a FrameworkElement. With content 500 wide, the item 100
        /// wide and the page 1000 wide, the width is 100 / 500 * 1000 = 200.
        /// </summary>
        private Size GetAutoLayoutSize(FrameworkElement root, FrameworkElement currentImage)
        {
            Size s = new Size();

            var page = root as System.Windows.Controls.Page;
            var content = page.Content as FrameworkElement;

            var main = new Size(content.ActualWidth, content.ActualHeight);
            var current = new Size(currentImage.ActualWidth, currentImage.ActualHeight);

            s.Width = (current.Width / main.Width) * (page).ActualWidth;
            s.Height = (current.Height / main.Height) * (page).ActualHeight;

            return s;
        }

        /// <summary>
        /// Returns the ratio of a target size to the frame's size, each taken by its longer side.
        /// For example, a laid-out size of 300×200 in a 150×100 frame gives 300 / 150 = 2.
        /// Fixed-aspect and fixed-size frames scale only under justification, and other frame types
        /// keep 1.
        /// </summary>
        private double GetMagnify(LayoutType layoutType, FrameType frameType, Size virtualSize, Size layoutedSize, string photoPath)
        {
            double result = 1;

            switch (frameType)
            {
                case FrameType.Free:
                    if (layoutType == LayoutType.Free)
                    {
                        // For a free frame on a page with no layout, the target is the photo's own
                        // longer side in pixels, capped at MaxRenderingPixelSize and converted to
                        // millimetres at 360, so large photos are rendered nearer to their own
                        // resolution.
                        Size orignalImageSize = ImageHelper.GetImageSize(photoPath);
                        int pixel = (int)(Math.Max(orignalImageSize.Width, orignalImageSize.Height));
                        int max = Properties.Settings.Default.MaxRenderingPixelSize;

                        pixel = Math.Min(pixel, max);
                        var placedmm = MathExtensions.PixelToMm(pixel, 360);
                        var vii = Math.Max(virtualSize.Width, virtualSize.Height);

                        result = placedmm / vii;
                    }
                    else
                    {
                        var laidout = Math.Max(layoutedSize.Width, layoutedSize.Height);
                        var vi = Math.Max(virtualSize.Width, virtualSize.Height);

                        result = laidout / vi;
                    }


                    break;
                case FrameType.FixedAspect:
                case FrameType.FixedSize:
                    if (layoutType == LayoutType.Justification)
                    {
                        var laidout = Math.Max(layoutedSize.Width, layoutedSize.Height);
                        var vi = Math.Max(virtualSize.Width, virtualSize.Height);

                        result = laidout / vi;
                    }
                    else
                    {
                        result = 1;
                    }

                    break;
            }

            return result;
        }

    }
}
