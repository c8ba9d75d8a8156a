/*
 * An image slot in the layout editor. AttacheImage loads a photo through an ImageSourceController
 * with the saved correction settings, then wraps it in an ImageTransformController. Pan, zoom and
 * rotate calls go to the base item and to that controller, and each raises a Source change so
 * bindings redraw. AttacheImage must succeed before those calls, because trController is created
 * only there. Reset restores orientation, clears corrections except Step, and applies the default
 * scaling.
 */
using BaseLibrary.Common;
using PRIVARA.OrderController.Imaging;
using FenriDex;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class EditableLayoutItemViewModel : ImageItemViewModel
    {
        public override ImageSource Source {
            get
            {
                // Shows the placeholder image until a photo is attached.
                if (ImgSource == null) { return _emptyImage; }
                return ImgSource.Drawing;
            }
        }
        private ImageSourceController imgSource;
        public ImageSourceController ImgSource
        {
            get { return imgSource; }
            set {
                SetProperty(ref imgSource, value);
                // Source is derived from ImgSource, so its change is raised by hand as well.
                OnPropertyChanged(this.GetPropSym(o => o.Source));
            }
        }

        public override bool IsEmpty { get { return imgSource == null; } }

        public ImageCorrectionStep Step { get; set; }
        public EditableLayoutItemViewModel()
        {
            Step = ImageCorrectionStep.ColorCorrect;
        }

        /// <summary>
        /// Dropped images are ignored here; photos come in only through AttacheImage.
        /// </summary>
        protected override void OnDropImage(object parameter) { }

        /// <summary>
        /// Returns false on any exception and keeps the previous ImgSource. On success it replaces
        /// the image and the transform controller.
        /// </summary>
        public bool AttacheImage(string path)
        {
            var item = new ImageSourceController();
            try
            {
                this.FrameWidth = OriginalItem.ActualWidth;
                this.FrameHeight = OriginalItem.ActualHeight;
                var maxLength = Math.Max(FrameWidth, FrameHeight);
                maxLength = maxLength.MmToPixel(96) * 2; // mm to (96dpi) pixel
                // Pixel limit is twice the longer frame side at 96 dpi, clamped to 800..10000; a
                // 150 mm side gives about 567 px, doubled to about 1134.
                var maxLimitedLength = maxLength.Clamp(800, 10000);

                item.MaxPixelSize = (int)maxLimitedLength;
                item.Parameter.Step = ImageCorrectionStep.ColorCorrect;
                item.UseFixedInputDpi = false;
                item.InputDpi = 360;
                item.Path = new Uri(path, UriKind.Absolute);
                // PaperSize is in thousandths of a millimetre; Reset divides RenderingSize by 1000
                // on the same basis.
                item.PaperSize = new Size(FrameWidth * 1000, FrameHeight * 1000);
                item.Transform = TransformData.NotInitialized;
                item.VaridationMode = ImageSourceController.VaridationType.Clamp;

                var settings = Model.AppInstanceSettings.Instance;
                if(settings.Param != null)
                {
                    item.Parameter.Copy(settings.Param);
                }
                // Saved settings are copied first, then Step is forced to this item's own value.
                item.Parameter.Step = Step;
                item.LoadImage(true);

                if (item.IsPortraitPaper)
                {
                    // Portrait paper gets an extra quarter turn; Reset repeats this so both paths
                    // agree.
                    item.Rotate += 90;
                }
            }
            catch (InsufficientMemoryException ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }
            ImgSource = item;
            trController = new ImageTransformController() { ImageSource = this.ImgSource };
            // Forces a full collection with finalizers in between, right after a new image
            // replaces the old one.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            return true;
        }

        ImageTransformController trController;
        public override void Translate(double x, double y)
        {
            base.Translate(x, y);
            trController.Translate(x, y);
            OnPropertyChanged(this.GetPropSym(o => o.Source));
        }

        public override void Scale(double scale)
        {
            base.Scale(scale);
            // The controller receives scale + 1, so an input of 0 becomes a factor of 1 and 0.1
            // becomes 1.1.
            var sc = scale + 1;
            trController.Scale(sc);
            OnPropertyChanged(this.GetPropSym(o => o.Source));
        }

        public override void RotateAngle(double angle)
        {
            base.RotateAngle(angle);
            trController.RotateAngle(angle);
            OnPropertyChanged(this.GetPropSym(o => o.Source));
        }

        public override void Rotate(int rot)
        {
            base.Rotate(rot);
            trController.Rotate(rot);
            OnPropertyChanged(this.GetPropSym(o => o.Source));
        }

        /// <summary>
        /// Orientation follows the original image: taller than wide uses AutoRotationAngle,
        /// otherwise 0.
        /// </summary>
        public override void Reset()
        {
            var name = ImgSource.Path.ToString();
            if(ImgSource.OriginalImage.Height > ImgSource.OriginalImage.Width)
            {
                ImgSource.Rotate = ImageSourceController.AutoRotationAngle;
            }
            else
            {
                ImgSource.Rotate = 0;
            }

            ImgSource.Parameter = new CorrectionParam { Step = this.Step };
            var size = ImgSource.RenderingSize;
            // Converts thousandths of a millimetre to pixels at 360 dpi: 100000 gives 100 mm,
            // about 1417 px.
            var w = size.Width / 1000 / 25.4 * 360;
            var h = ImgSource.RenderingSize.Height / 1000 / 25.4 * 360;

            var tran = TransformData.Identity;
            var basisScaling = TransformData.CalculateDefaultScaling(ImgSource.Rotate, ImgSource.EditedImage.Width, ImgSource.EditedImage.Height
                , w, h, false);
            // The default scale is stored as the magnitude of TransVector with angle 0.
            tran.TransVector = System.Numerics.Complex.FromPolarCoordinates(basisScaling, 0);
            ImgSource.Transform = tran;
            ImgSource.UpdateImage();

            if (ImgSource.IsPortraitPaper)
            {
                ImgSource.Rotate += 90;
            }
            OnPropertyChanged(this.GetPropSym(o => o.Source));
        }
    }
}
