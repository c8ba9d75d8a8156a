/*
 * Lets the user adjust an image's correction settings, which are held by an ImageSourceController
 * that also serves as the window's DataContext. The constructor maps function keys and numpad keys
 * to routed commands, so the keyboard can choose the Y, M, C, D or Ln counter and step its value.
 * The handlers reach the chosen colour property of CorrectionParamYmcd by reflection. Clicks on
 * the original image add red-eye points scaled to original-image pixels, and an adorner shows them
 * while manual correction is on. Closing asks whether to keep unsaved changes and defers to the
 * controller before the window goes.
 */
using PRIVARA.LayoutManager.Properties;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using PRIVARA.OrderController.Imaging;
using System.Globalization;
using PRIVARA.Controls;
using System.Collections.Generic;
using PRIVARA.LayoutManager.PrintService.Adorners;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// One entry of the constructor's key table: the gesture to bind, the value handed to the
    /// handler as the command parameter, and the handler to run.
    /// </summary>
    public class KeyBindingElement
    {
        public KeyGesture Gesture
        {
            set;
            get;
        }
        public object Parameter
        {
            set;
            get;
        }
        public ExecutedRoutedEventHandler Handler
        {
            set;
            get;
        }
    }

    /// <summary>
    /// ImagingWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ImagingWindow : Window
    {
        // 赤目補正できる赤の数
        const int _max_redeye_num = 15;

        /// <summary>
        /// Used in OnLoaded to read and rewrite the window style bits through the native handle.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        const int GWL_STYLE = (-16);
        const int WS_SYSMENU = 0x00080000;
        /// <summary>
        /// GWL_STYLE selects the style word, and WS_MINIMIZEBOX is the bit OnLoaded clears to
        /// remove the minimize button.
        /// </summary>
        const int WS_MINIMIZEBOX = 0x00020000;

        /// <summary>
        /// Set once in the constructor and read by every handler; all edits go through it.
        /// </summary>
        ImageSourceController _imageSourceController;

        public ImagingWindow(ImageSourceController imageSourceController)
        {
            InitializeComponent();
            // Cleared on open, so the save prompt in OnClosing only reacts to changes made while
            // this window is shown.
            imageSourceController.Dirty = false;
            this.DataContext = _imageSourceController = imageSourceController;

            // F9 passes false and F10 passes true, meaning minus and plus in OnIncrement. Each
            // numpad digit is bound twice, plain and with Ctrl, with the same parameter;
            // OnPressNumkey checks Keyboard.Modifiers itself to pick a step of 1.
            List<KeyBindingElement> keyMaps = new List<KeyBindingElement>{
                new KeyBindingElement { Gesture = new KeyGesture(Key.F5), Parameter = YmcdView.YmcdCountIndex.Y, Handler= OnFocusYmcdCount},
                new KeyBindingElement { Gesture = new KeyGesture(Key.F6), Parameter = YmcdView.YmcdCountIndex.M, Handler= OnFocusYmcdCount},
                new KeyBindingElement { Gesture = new KeyGesture(Key.F7), Parameter = YmcdView.YmcdCountIndex.C, Handler= OnFocusYmcdCount},
                new KeyBindingElement { Gesture = new KeyGesture(Key.F8), Parameter = YmcdView.YmcdCountIndex.D, Handler= OnFocusYmcdCount},
                new KeyBindingElement { Gesture = new KeyGesture(Key.F2), Parameter = YmcdView.YmcdCountIndex.Ln, Handler= OnFocusYmcdCount},
                new KeyBindingElement { Gesture = new KeyGesture(Key.F9), Parameter = false, Handler= OnIncrement},
                new KeyBindingElement { Gesture = new KeyGesture(Key.F10), Parameter = true, Handler= OnIncrement},
                new KeyBindingElement { Gesture = new KeyGesture(Key.F4),  Handler= OnYmcdZero},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad0),  Parameter = 0, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad0, ModifierKeys.Control),  Parameter = 0, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad1), Parameter = 1, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad1, ModifierKeys.Control),  Parameter = 1, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad2), Parameter = 2, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad2, ModifierKeys.Control),  Parameter = 2, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad3), Parameter = 3, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad3, ModifierKeys.Control),  Parameter = 3, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad4), Parameter = 4, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad4, ModifierKeys.Control),  Parameter = 4, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad5), Parameter = 5, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad5, ModifierKeys.Control),  Parameter = 5, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad6), Parameter = 6, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad6, ModifierKeys.Control),  Parameter = 6, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad7), Parameter = 7, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad7, ModifierKeys.Control),  Parameter = 7, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad8), Parameter = 8, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad8, ModifierKeys.Control),  Parameter = 8, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad9), Parameter = 9, Handler= OnPressNumkey},
                new KeyBindingElement { Gesture = new KeyGesture(Key.NumPad9, ModifierKeys.Control),  Parameter = 9, Handler= OnPressNumkey},
            };

            foreach (var obj in keyMaps)
            {
                // Each entry gets its own RoutedCommand, so a key fires exactly one handler. The
                // entry's Parameter reaches the handler as ExecutedRoutedEventArgs.Parameter
                // through the KeyBinding's CommandParameter.
                var command = new RoutedCommand("ImagingWindowCommand", typeof(ImagingWindow));
                this.CommandBindings.Add(new CommandBinding(command, obj.Handler));
                this.InputBindings.Add(new KeyBinding(command, obj.Gesture)
                {
                    CommandParameter = obj.Parameter
                });
            }

        }

        void OnCommit(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog, and OnClosing then skips
            // the save prompt because the result is true.
            DialogResult = true;
        }

        void OnClosing(object sender, CancelEventArgs in_e)
        {
            // The prompt only appears when the window was not committed and there are edits.
            // Cancel keeps the window open, Yes counts as a commit, and No closes with
            // DialogResult left unchanged.
            if (DialogResult != true && _imageSourceController.Dirty)
            {
                var result = MessageBox.Show(PRIVARA.LayoutManager.Properties.Resources.Str_Msg_SaveCorrection
                    , PRIVARA.LayoutManager.Properties.Resources.Str_Msg_Confirm, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (result)
                {
                    case MessageBoxResult.Cancel:
                        in_e.Cancel = true;
                        break;
                    case MessageBoxResult.Yes:
                       _imageSourceController.Dirty = false;
                       DialogResult = true;
                        break;
                    default:
                        break;
                }
            }

            if (in_e.Cancel == false)
            {
                // The result is captured first so the callback given to WaitForCorrecting can set
                // it back to the same value. If WaitForCorrecting returns false, the close is
                // cancelled.
                var retSave = DialogResult;
                if (_imageSourceController.WaitForCorrecting(true, ()=> { DialogResult = retSave; }) == false)
                {
                    in_e.Cancel = true;
                }
            }
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // 最小化ボタンを無効にする処理
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            // Clears the minimize bit in the style word. This needs the native handle, which is
            // why it runs on Loaded rather than in the constructor.
            SetWindowLong(hWnd, GWL_STYLE, GetWindowLong(hWnd, GWL_STYLE) & ~WS_MINIMIZEBOX);

            _ymcd.Selectable = true;
            _ymcd.Selected = YmcdView.YmcdCountIndex.D;
            // The adorner is given the same RedEyeList that clicks and auto-detection fill, plus
            // the original image size. That is the coordinate space the click handler stores
            // points in.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(_originalImageView);
            PlotAdorner plotAdorner = new PlotAdorner(_originalImageView);
            plotAdorner.PlotList = _imageSourceController.RedEyeList;
            plotAdorner.OriginSize = new Size(_imageSourceController.OriginalImage.Width, _imageSourceController.OriginalImage.Height);
            adornerLayer.Add(plotAdorner);
            // Binds the adorner's visibility to Pivo.ManualCorrect, so points are shown only while
            // clicks are accepted.
            var binding = new Binding("ManualCorrect");
            binding.Source = _imageSourceController.Parameter.Pivo;
            binding.Converter = new BooleanToVisibilityConverter();
            plotAdorner.SetBinding(PlotAdorner.VisibilityProperty, binding);

        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks are ignored unless manual correction is on and fewer than 15 points exist.
            if (_imageSourceController.Parameter.Pivo.ManualCorrect == false) return;
            if (_imageSourceController.RedEyeList.Count >= _max_redeye_num) return;
            var pos = e.MouseDevice.GetPosition(_originalImageView);

            /* Imageコンポーネントと元画像と大きさに差があるので
             * 入力位置から元画像から割り出すように加工します */
            var plot = new Point();
            // Scales the view coordinate to original-image pixels and truncates it. For example, a
            // view 400 wide over an image 2000 wide maps X=100 to 100/400*2000 = 500.
            plot.X = (int)(pos.X / _originalImageView.RenderSize.Width * _imageSourceController.OriginalImage.Width);
            plot.Y = (int)(pos.Y / _originalImageView.RenderSize.Height * _imageSourceController.OriginalImage.Height);

            _imageSourceController.RedEyeList.Add(plot);
            
        }

        void OnAutoDetectRedEye(object sender, RoutedEventArgs e)
        {
            // Passes the same limit of 15 that manual clicks obey.
            _imageSourceController.DetectAndSetRedEyePoint(_max_redeye_num);
        }


        /// <summary>
        /// 拡大表示ボタン選択時、拡大表示するよ処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnEnlarge(object sender, RoutedEventArgs e)
        {
            LightBoxWindow dlg = new LightBoxWindow();
            dlg.Owner = this;

            // 編集済み画像を使用
            dlg.Image = _imageSourceController.EditedImage;

            // Orientation 3, 6 and 8 map to rotations of 180, 90 and 270; any other value shows
            // the image unrotated.
            switch (_imageSourceController.Orientation)
            {
                case 3: dlg.Rotate = 180; break;
                case 6: dlg.Rotate = 90; break;
                case 8: dlg.Rotate = 270; break;
                default: dlg.Rotate = 0; break;
            }
            dlg.ShowDialog();
        }

        /// <summary>
        /// YMCDにフォーカスをあてる
        /// </summary>
        /// <param name="e"></param>
        void OnFocusYmcdCount(object in_sender, ExecutedRoutedEventArgs in_e)
        {
            // The parameter is the YmcdCountIndex boxed in the key table for F2 and F5 to F8.
            var newFocus = (YmcdView.YmcdCountIndex)in_e.Parameter;
            var current = _ymcd.Selected;
            _ymcd.Selected = newFocus;
        }

        /// <summary>
        /// フォーカスのあたっているパラメータをプラスマイナスする
        /// </summary>
        /// <param name="in_e"></param>
        void OnIncrement(object in_sender, ExecutedRoutedEventArgs in_e)
        {
            // Ln is stepped on the controller's Count rather than on CorrectionParamYmcd, so it
            // returns before the reflection path.
            if (YmcdView.YmcdCountIndex.Ln == _ymcd.Selected)
            {
                _imageSourceController.Count += (bool)in_e.Parameter ? 1 : -1;
                return;
            }
            // Looks up the property named after the selected index. Each index other than Ln must
            // match an int property of CorrectionParamYmcd.
            var params_property = typeof(CorrectionParamYmcd).GetProperty(_ymcd.Selected.ToString());
            var temp = (int)params_property.GetValue(_imageSourceController.Parameter.Ymcd, null);
            temp += (bool)in_e.Parameter ? 1 : -1;
            params_property.SetValue(_imageSourceController.Parameter.Ymcd, temp, null);
        }

        void OnYmcdZero(object in_sender, ExecutedRoutedEventArgs in_e)
        {
            if (YmcdView.YmcdCountIndex.Ln == _ymcd.Selected)
            {
                // F4 resets Ln to 1, while the colour counters are reset to 0 below.
                _imageSourceController.Count = 1;
                return;
            }
            var params_property = typeof(CorrectionParamYmcd).GetProperty(_ymcd.Selected.ToString());
            var temp = (int)params_property.GetValue(_imageSourceController.Parameter.Ymcd, null);
            temp = 0;
            params_property.SetValue(_imageSourceController.Parameter.Ymcd, temp, null);
        }

        void OnPressNumkey(object in_sender, ExecutedRoutedEventArgs in_e)
        {
            var key = (int)in_e.Parameter;
            // Uses the configured step, but a Ctrl+numpad press forces a step of 1.
            var step = (int)_imageSourceController.Parameter.Step;
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                 step = 1;
            }

            var direction = 0;
            // Numpad 7, 8 and 9 lower Y, M and C; 4, 5 and 6 raise them; 1 lowers D and 3 raises
            // D. The keys 0 and 2 keep the current selection with direction 0.
            switch (key)
            {
                case 1:
                    _ymcd.Selected = YmcdView.YmcdCountIndex.D;
                    direction = -1;
                    break;
                case 3:
                    _ymcd.Selected = YmcdView.YmcdCountIndex.D;
                    direction = 1;
                    break;
                case 4:
                    _ymcd.Selected = YmcdView.YmcdCountIndex.Y;
                    direction = 1;
                    break;
                case 5:
                    _ymcd.Selected = YmcdView.YmcdCountIndex.M;
                    direction = 1;
                    break;
                case 6:
                    _ymcd.Selected = YmcdView.YmcdCountIndex.C;
                    direction = 1;
                    break;
                case 7:
                    _ymcd.Selected = YmcdView.YmcdCountIndex.Y;
                    direction = -1;
                    break;
                case 8:
                    _ymcd.Selected = YmcdView.YmcdCountIndex.M;
                    direction = -1;
                    break;
                case 9:
                    _ymcd.Selected = YmcdView.YmcdCountIndex.C;
                    direction = -1;
                    break;
                default:
                    break;
            }

            // Ln stands for the print count rather than a colour, and has no grid to snap to.
            if (YmcdView.YmcdCountIndex.Ln == _ymcd.Selected)
            {
                return;
            }

            var params_property = typeof(CorrectionParamYmcd).GetProperty(_ymcd.Selected.ToString());
            var temp = (int)params_property.GetValue(_imageSourceController.Parameter.Ymcd, null);
            // C# % keeps the sign of the dividend, so step is added back to give a remainder in
            // 0..step-1. For temp=-7 and step=5: -7%5 = -2, then (-2+5)%5 = 3.
            var remainder = (temp % step + step) % step;
            // A value already on a multiple of step moves one whole step, and direction 0 leaves
            // it as is. An off-grid value snaps to the grid instead.
            if (remainder == 0)
            {
                temp += step * direction;
            }
            else
            {
                // Going up lands on the next multiple and going down on the one below. With temp=7
                // and step=5 (remainder 2), up gives 5+5=10 and down gives 5; with temp=-7, up
                // gives -5 and down gives -10.
                if (direction > 0)
                {
                    temp = temp - remainder + step * direction;
                }
                else
                {
                    temp = temp - remainder;
                }
            }
            params_property.SetValue(_imageSourceController.Parameter.Ymcd, temp, null);
        }
    }

    /// <summary>
    /// 不要なpath情報を削り、ファイル名だけをImageSourceに設定する
    /// </summary>
    public class PathToFileNameConverter : IValueConverter
    {
        #region IValueConverter メンバ

        /// <summary>
        /// Returns only the file-name part of the Uri's LocalPath. A null or non-Uri value gives an
        /// empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string c = string.Empty;
            Uri u = value as Uri;

            if (u != null)
            {
                c = System.IO.Path.GetFileName(u.LocalPath);
            }

            return c;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; a file name cannot be turned back into a path.
            throw new NotSupportedException();
        }
        #endregion
    }

    /// <summary>
    /// 適応アイコンの表示/非表示を切り替える
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class IconVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything but a true bool gives Hidden, which keeps the icon's layout space, unlike
            // Collapsed.
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Maps back to true only for Visible, so both Hidden and Collapsed give false.
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
