/*
 * Loads a page layout from a XAML file, classifies how its frame is sized, renders a small
 * thumbnail and full output bitmaps, and wires its frame images to view models. LoadLayout must
 * run first: it parses the file, applies the template, sets Type and the size, builds Thumbnail
 * and hooks Loaded and Unloaded. When the element loads, BindProperties pairs the Image elements
 * whose names start with "frame", in tree order, with ViewModel.ImageList items. Render and
 * RenderThumbnail then draw the bound layout, briefly changing transforms, clips, selection,
 * visibility or adorners and undoing those changes afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FenriDex
{
    using System.Windows;
    using System.Diagnostics;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using FenriDex.Adorners;
    using FenriDex.Behaviors;
    using FenriDex.Common;

    public class Layout
    {
        #region - Field & Property -

        /// <summary>
        /// Holds the path passed to LoadLayout; it is set before the file is opened, so it keeps
        /// the path even when loading fails.
        /// </summary>
        private string _layoutFile = String.Empty;
        /// <summary>
        /// InitializeFrameSize uses this as the width when the loaded layout has no finite Width,
        /// so it must be set before LoadLayout to take effect.
        /// </summary>
        public double PageWidth { get; set; }

        public double PageHeight { get; set; }

        /// <summary>
        /// Set by InitializeFrameSize and copied to the view model in BindProperties, where it
        /// decides whether the layout's own size is pushed into LayoutWidth and LayoutHeight.
        /// </summary>
        public FrameType Type { get; protected set; }

        /// <summary>
        /// The root element of the loaded layout; every search, binding and render in this class
        /// works on this one instance.
        /// </summary>
        public FrameworkElement OriginalLayout { get; set; }

        public ImageSource Thumbnail { get; set; }

        public ImageSource Watermark { get; set; }

        /// <summary>
        /// Must be assigned before the layout's Loaded event, since BindProperties reads it without
        /// a null check; OnLayoutUnloaded sets it back to null.
        /// </summary>
        public LayoutViewModel ViewModel { get; set; }
        #endregion

        #region - Constructor -

        #endregion

        public string LayoutFile
        {
            get { return _layoutFile; }
        }
        
        /// <summary>
        /// Returns true when the file parses to a Page. Any exception is traced and gives false,
        /// including a missing file, a root that is not a Page, or an IsResizeable resource that is
        /// not a bool.
        /// </summary>
        public bool LoadLayout(string path)
        {
            try
            {
                _layoutFile = path;

                FrameworkElement newLayout = null;
                using (var stream = new FileStream(_layoutFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var context = new ParserContext();
                    // The base URI is the file's folder, so relative references inside the XAML,
                    // such as image paths, resolve next to the file rather than next to the
                    // application.
                    context.BaseUri = new Uri(Path.GetDirectoryName(stream.Name) + "//");
                    newLayout = XamlReader.Load(stream, context) as FrameworkElement;
                    if (newLayout == null)
                        return false;
                }

                var resources = Application.LoadComponent(
                    new Uri(@"/FenriDex;component/Resources.xaml",
                    UriKind.Relative)) as ResourceDictionary;
                ControlTemplate ct = resources["AddTextTemplate"] as ControlTemplate;

                // Originalレイアウトを見つける
                var newPage = newLayout as Page;
                // A root that is a FrameworkElement but not a Page leaves newPage null and throws
                // here, which the catch turns into false.
                newPage.Template = ct;
                // Applies the template now, so its parts exist before the size and thumbnail steps
                // below run.
                newPage.ApplyTemplate();
                this.OriginalLayout = newPage;

                var canvasFirst = GetFrameImageObjects(this.OriginalLayout);
                canvasFirst.Count();
                

                // Order matters: the size must be filled in before GenerateThumbnail measures the
                // layout.
                InitializeFrameSize();

                GenerateThumbnail();

                // GenerateThumbnail leaves its ScaleTransform on the element; clearing it here
                // returns the shown layout to full size.
                this.OriginalLayout.ClearValue(FrameworkElement.RenderTransformProperty);
                // Loaded binds the view model; both handlers are removed again on Unloaded.
                this.OriginalLayout.Loaded += OnLayoutLoaded;
                this.OriginalLayout.Unloaded += OnLayoutUnloaded;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A finite Width means the XAML fixed a size: FixedAspect when the IsResizeable resource
        /// is true, otherwise FixedSize. A NaN or infinite Width means Free. Missing dimensions are
        /// then taken from PageWidth and PageHeight; for example, Width NaN and Height 300 with
        /// PageWidth 800 gives Free at 800 by 300.
        /// </summary>
        private void InitializeFrameSize()
        {
            if (!Double.IsNaN(this.OriginalLayout.Width) && !Double.IsInfinity(this.OriginalLayout.Width))
            {
                // A missing resource counts as false; a resource that is not a bool throws
                // InvalidCastException.
                if ((bool)(this.OriginalLayout.TryFindResource("IsResizeable") ?? false))
                {
                    this.Type = FrameType.FixedAspect;
                }
                else
                {
                    this.Type = FrameType.FixedSize;
                }
            }
            else
            {
                this.Type = FrameType.Free;
            }
            Trace.WriteLine("Frame Type is [" + Type + "]");

            if (Double.IsNaN(this.OriginalLayout.Width) || Double.IsInfinity(this.OriginalLayout.Width))
            {
                this.OriginalLayout.Width = this.PageWidth;
            }
            if (Double.IsNaN(this.OriginalLayout.Height) || Double.IsInfinity(this.OriginalLayout.Height))
            {
                this.OriginalLayout.Height = this.PageHeight;
            }
        }

		#region - Element Operation -
		/// <summary>
		/// Walks the logical tree lazily and depth-first, yielding Image elements whose Name starts
		/// with "frame" in document order; BindProperties relies on that order to pair images with
		/// items. The search does not go inside an Image that lacks the prefix, and every
		/// enumeration walks the tree again.
		/// </summary>
		private IEnumerable<Image> GetFrameImageObjects(DependencyObject parent)
		{
			foreach (var child in LogicalTreeHelper.GetChildren(parent))
			{
				var image = child as Image;
				if (image != null)
				{
					// 探索終了
					if (image.Name.StartsWith("frame"))
					{
						yield return image;
					}
				}
				else
				{
					// Logical children can be plain objects such as strings; only
					// DependencyObjects are searched further.
					var parentObject = child as DependencyObject;
					if (parentObject != null)
					{
						foreach (var item in GetFrameImageObjects(parentObject))
						{
							yield return item;
						}
					}
				}
			}
		}

		/// <summary>
		/// Yields elements whose Name starts with "preview" without searching inside them. Other
		/// FrameworkElements, and DependencyObjects that are not FrameworkElements, are searched
		/// recursively.
		/// </summary>
		private IEnumerable<FrameworkElement> GetPreviewItemObjects(DependencyObject parent)
		{
			foreach (var child in LogicalTreeHelper.GetChildren(parent))
			{
				var elem = child as FrameworkElement;
				if (elem != null)
				{
					// 探索終了
					if (elem.Name.StartsWith("preview"))
					{
						yield return elem;
					}
					else
					{
						foreach (var item in GetPreviewItemObjects(elem))
						{
							yield return item;
						}
					}
				}
				else
				{
					var parentObject = child as DependencyObject;
					if (parentObject != null)
					{
						foreach (var item in GetPreviewItemObjects(parentObject))
						{
							yield return item;
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Walks the tree again on each call.
		/// </summary>
		public int GetFrameCount()
		{
			var canvas = GetFrameImageObjects(this.OriginalLayout);
			return canvas.Count();
		}

        // Thumbnailを作成する
        public void GenerateThumbnail()
        {
            // 描画の時だけ一時的にバインドさせる
            var layout = this.OriginalLayout;
            // True when the layout has no DataContext. Bindings then get a throwaway
            // LayoutViewModel only while rendering, and resetContext clears it afterwards. An
            // existing context is left alone, because the action stays empty.
            var viewModel = layout.DataContext == null;
            var resetContext = new Action(() => { });
            if (viewModel)
            {
                layout.DataContext = new LayoutViewModel();
                resetContext = () => { layout.DataContext = null; };
            }

            // 描画時にレイアウトの縦横を設定する、
            // バインドを設定する前に決定しないとズレてしまう
            // 例：画像がクリア状態では大きな枠を表示、エンプティでは小さな枠で表示したときなど
            this.OriginalLayout.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            // Scales the larger side to 120 units; for example, a layout that wants 600 by 400
            // gives 0.2 and a 120 by 80 bitmap.
            var scale = 120 / Math.Max(this.OriginalLayout.DesiredSize.Width, this.OriginalLayout.DesiredSize.Height);
            this.OriginalLayout.RenderTransform = new ScaleTransform(scale, scale);
            this.OriginalLayout.Arrange(new Rect(this.OriginalLayout.DesiredSize));

            // Each frame shows the placeholder picture only while rendering; the loop after the
            // render sets every source back to null.
            foreach (var image in GetFrameImageObjects(this.OriginalLayout))
            {
                image.Source = new BitmapImage(new Uri("pack://application:,,,/FenriDex;component/Images/generic_picture.png"));
            }

            // なぜかこれを書いてからでない Actual を取れない時があるため追加
            this.OriginalLayout.UpdateLayout();
            // ActualWidth times scale gives the pixel size at 96 DPI; the int casts drop any
            // fraction.
            var ren  = new RenderTargetBitmap(            // DPI計算
                        (int)(this.OriginalLayout.ActualWidth * scale),
                        (int)(this.OriginalLayout.ActualHeight * scale), 96, 96, PixelFormats.Pbgra32);
            ren.Render(this.OriginalLayout);
            this.Thumbnail = ren;
            
            foreach (var image in GetFrameImageObjects(this.OriginalLayout))
            {
                image.Source = null;
            }

            // Undoes the temporary DataContext, or does nothing if the layout already had one.
            resetContext();
        }

        // レイアウトがアクティブになった
        private void OnLayoutLoaded(object sender, RoutedEventArgs e)
        {
            this.BindProperties();
        }

        // テンプレートのバインドを行う。コンテキストメニューの実行などで
        // 最初にレイアウトを生成して、バックで編集などをしているときにバインドしておくために
        // UIを生成せずにバインドだけさせたい場合は isSkipEmptyItem を True にする
        // 印刷しないときは内容は空でよく、その場合をスキップさせたい時にこの機能を使う
        public void BindProperties(bool isEnableAdorner = true, bool isSkipEmptyItem = false)
        {
            // Selection adorners for each bound frame are added to the adorner layer that sits
            // above the layout.
            var adornerLayer = AdornerLayer.GetAdornerLayer(this.OriginalLayout);
            var frameImages = GetFrameImageObjects(this.OriginalLayout);
            frameImages.Count();

            // レイアウトデータのバインドを設定する
            this.OriginalLayout.DataContext = this.ViewModel;
            this.ViewModel.Type = this.Type;

            // For fixed sizes, the current element size is written into the view model before
            // Width and Height are bound to it, so the bindings keep that size. Free keeps
            // whatever LayoutWidth and LayoutHeight the view model already holds.
            switch (this.Type)
            {
                case FrameType.FixedAspect:
                case FrameType.FixedSize:
                    this.ViewModel.LayoutWidth = this.OriginalLayout.Width;
                    this.ViewModel.LayoutHeight = this.OriginalLayout.Height;
                    break;
                case FrameType.Free:
                    break;
                default:
                    break;
            }

            this.OriginalLayout.SetBinding(
                FrameworkElement.WidthProperty, new Binding("LayoutWidth"));
            this.OriginalLayout.SetBinding(
                FrameworkElement.HeightProperty, new Binding("LayoutHeight"));

            // それぞれのレイアウトに対し、値とコントロールを紐付ける
            var frameController = frameImages.Zip(this.ViewModel.ImageList,
                (first, second) => new { first, second });

            // Zip pairs the nth frame image with the nth ImageList item and stops at the shorter
            // sequence, so extra images stay unbound and extra items get no element.
            foreach (var f in frameController)
            {
                // With isSkipEmptyItem true, items whose IsEmpty is true are not bound at all;
                // otherwise every pair is bound.
                if (f.second.IsEmpty == false || isSkipEmptyItem == false)
                {
                    // The image's DataContext becomes the item, so the Source and DropImageCommand
                    // paths resolve against it.
                    f.first.DataContext = f.second;

                    f.first.SetBinding(Image.SourceProperty, "Source");
                    // ClickCommand belongs to the layout view model, not the item, so its Source
                    // is set explicitly.
                    var previewExecutor = new Binding("ClickCommand") { Source = this.ViewModel };
                    f.first.SetBinding(ClickAttachedBehavior.CommandProperty, previewExecutor);

                    // アドーナーを設定する
                    if (isEnableAdorner == true)
                    {
                        var adorner = new ItemAdorner(f.first);
                        // The adorner's IsSelected follows the item's IsSelected property.
                        var select = new Binding("IsSelected") { Source = f.second };
                        adorner.SetBinding(ItemAdorner.IsSelectedProperty, select);
                        adornerLayer.Add(adorner);
                    }
                    // Gives the item a back-reference to the element it is bound to.
                    f.second.OriginalItem = f.first;

                    // ドラッグアンドドロップの設定
                    DragDropAttachedBehavior.SetIsDropTarget(f.first, true);
                    f.first.SetBinding(DragDropAttachedBehavior.DropCommandProperty, "DropImageCommand");
                }
            }
            // Measures and arranges after binding, so the new size and sources take effect before
            // anything renders.
            this.OriginalLayout.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            this.OriginalLayout.Arrange(new Rect(this.OriginalLayout.DesiredSize));

            this.OriginalLayout.UpdateLayout();
        }

        // レイアウトがアンロードされたとき
        private void OnLayoutUnloaded(object sender, RoutedEventArgs e)
        {
            // Drops the view model and unhooks both handlers, so a later Loaded of this element
            // does not rebind; BindProperties would then need a new ViewModel and an explicit
            // call.
            this.ViewModel = null;
            this.OriginalLayout.Loaded -= OnLayoutLoaded;
            this.OriginalLayout.Unloaded -= OnLayoutUnloaded;
        }

        // レイアウト状態から画像を生成する。
        // isFixedDpiがTrueだと指定したDPIとサイズになる、
        // Falseだとともサイズをmagnify倍した状態のレイアウトがレンダリングされる
        public BitmapSource Render(bool isFixedDpi = false, double dpi = 360.0, double magnify = 1.0)
        {
            this.OriginalLayout.UpdateLayout();
            // targetScale is 96 / 25.4, about 3.78, times magnify. With isFixedDpi the element
            // itself is scaled by it and the bitmap uses dpi unchanged; otherwise only the bitmap
            // size and DPI are scaled.
            var dpiScale = 96.0 / 25.4;
            var targetScale = dpiScale * magnify;
            if(isFixedDpi)
            {
                this.OriginalLayout.RenderTransform = new ScaleTransform(targetScale, targetScale);
            }
            this.OriginalLayout.UpdateLayout();
            this.OriginalLayout.ClipToBounds = true; // フレームからはみ出しを表示しない
            // Clipping to the element's own bounds keeps children that stick out of the frame out
            // of the bitmap.
            this.OriginalLayout.Clip = new RectangleGeometry(new Rect(0, 0, this.OriginalLayout.ActualWidth, this.OriginalLayout.ActualHeight)); // フレーム以外の枠線を書かない
            this.OriginalLayout.UpdateLayout();
            var width = this.OriginalLayout.ActualWidth * targetScale;
            var height = this.OriginalLayout.ActualHeight * targetScale;

            // Example with magnify 1, dpi 360 and ActualWidth 100: width is about 378, pixelWidth
            // is about 1417 after truncation, and fixedDpi without isFixedDpi is about 1361.
            var pixelWidth = width * dpi / 96.0;
            var pixelHeight = height * dpi / 96.0;
            var fixedDpi = isFixedDpi ? dpi : dpi * targetScale;

            // ウォーターマークの描画
            AdornerLayer adornerLayer = null;
            WatermarkAdorner watermarkAdorner = null;
            // The watermark is drawn as an adorner; for a Page, the adorner layer and the adorned
            // element are taken from its content element, one level down.
            if(this.Watermark != null)
            {
                // ページの場合は入れ子なので1個降りてチェック
                FrameworkElement watermarkCanvas;
                var parentPage = this.OriginalLayout as Page;
                if(parentPage != null)
                {
                    watermarkCanvas = parentPage.Content as FrameworkElement;
                }
                else
                {
                    watermarkCanvas = this.OriginalLayout;
                }
                adornerLayer = AdornerLayer.GetAdornerLayer(watermarkCanvas);
                watermarkAdorner = new WatermarkAdorner(watermarkCanvas, this.Watermark);
                adornerLayer.Add(watermarkAdorner);
                this.OriginalLayout.UpdateLayout();
                this.OriginalLayout.ApplyTemplate();
            }

            // Failures are traced and give null; the finally block runs in both cases.
            try{
                var ren  = new RenderTargetBitmap(                // DPI計算
                            (int)pixelWidth, (int)pixelHeight, fixedDpi, fixedDpi, PixelFormats.Pbgra32);
                ren.Render(this.OriginalLayout);

                Trace.WriteLine(String.Format("Rendering PixelSize = ({0}, {1})", pixelWidth, pixelHeight) );

                // フレームのサイズ調整を解除
                if(isFixedDpi)
                {
                    // Removes the scale set for fixed-DPI output, so the shown layout returns to
                    // its normal size.
                    this.OriginalLayout.RenderTransform = null;
                    this.OriginalLayout.UpdateLayout();
                }

                // Freezing makes the bitmap read-only and usable from other threads.
                ren.Freeze(); // クロスプロセスリソースにする

                return ren;
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex);
                return null;
            }
            finally
            {
                // The watermark belongs to this render only; each render that sets it adds it
                // again, so it neither stays on the shown layout nor stacks.
                if(watermarkAdorner != null)
                {
                    adornerLayer.Remove(watermarkAdorner);
                }
            }
        }

        // 指定した大きさで、配置を崩さずに縮小して出力する
        public BitmapSource RenderThumbnail(int maxSize = 240)
        {
            // サムネイルは選択状態を隠しておく
            var viewModel = this.OriginalLayout.DataContext as LayoutViewModel;
            // The DataContext must be a LayoutViewModel here; the selected item is cleared for the
            // render and put back afterwards.
            var selectItem = viewModel.SelectedItem;
            viewModel.SelectedItem = null;

            // アイテムも隠す
            var disabledList = this.SetPreviewItemInvisible();

            // 選択状態を隠すときに再描画しないと切れない者がある
            // また再描画が重い場合はGenerate時に一回作る
            // たとえばTextBox備え付けの選択枠などでも出る
            this.OriginalLayout.UpdateLayout();

            // 最小値込み
            var scaleX = maxSize / this.OriginalLayout.ActualWidth;
            var scaleY = maxSize / this.OriginalLayout.ActualHeight;
            // The smaller scale fits both sides within maxSize and keeps the aspect ratio; for
            // example, 480 by 360 with maxSize 240 gives 0.5 and 0.667, so 0.5 and a 240 by 180
            // bitmap.
            var scale = Math.Min(scaleX, scaleY);

            this.OriginalLayout.UpdateLayout();
            var width = this.OriginalLayout.ActualWidth * scale;
            var height = this.OriginalLayout.ActualHeight * scale;
            // A DPI of 96 times scale, 48 in the example, makes the render shrink the element to
            // the reduced pixel size instead of cropping it.
            var render  = new RenderTargetBitmap(            // DPI計算
                        (int)width,
                        (int)height, (96.0 * scale), (96.0 * scale), PixelFormats.Pbgra32);
            render.Render(this.OriginalLayout);
            
            viewModel.SelectedItem = selectItem;

            this.OriginalLayout.UpdateLayout();
            // Only the items this call hid are made visible again.
            this.RestoreInvisibledItem(disabledList);

            return render;
        }

        // Visibility.VisibleなFrameworkElementを隠して、その一覧を得る
        public IEnumerable<FrameworkElement> SetPreviewItemInvisible()
        {
            // Only Visible items are hidden and listed, so items already Hidden or Collapsed keep
            // their state after RestoreInvisibledItem.
            var disabledList = new List<FrameworkElement>();

			foreach (var item in GetPreviewItemObjects(this.OriginalLayout))
            {
                if(item.Visibility == Visibility.Visible)
                {
                    item.Visibility = Visibility.Hidden;
                    disabledList.Add(item);
                }
            }

            return disabledList;
        }

        /// <summary>
        /// Sets each listed element to Visible whatever its state was; pass the list that
        /// SetPreviewItemInvisible returned.
        /// </summary>
        public void RestoreInvisibledItem(IEnumerable<FrameworkElement> disabledList)
        {
            foreach (var item in disabledList)
            {
                item.Visibility = Visibility.Visible;
            }
        }
    }
}
