/*
 * Loads a layout from LayoutPath, builds an editable layout view model with one image item per
 * frame, and exposes commands that edit whichever item LayoutVM has selected. The commands move,
 * rotate, scale or clear the item, change image correction settings, and open image or text
 * editing dialogs. Setting LayoutPath rebuilds everything. The LayoutVM setter moves the selection
 * and drop handlers to the new instance, and each selection change re-queries every command's
 * CanExecute. FrameComment and CorrectionStep are read only during that rebuild, so they must be
 * set before LayoutPath.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.PrintService.View;
using PRIVARA.OrderController.Imaging;
using PRIVARA.OrderController.Logging;
using FenriDex;
using PRIVARA.LayoutManager.PrintService.Controls;
using FenriDex.Model;
using System.Windows.Interop;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
	/// <summary>
	/// EditFrameDetailUserControl のビューモデルを表します。
	/// </summary>
	class EditFrameDetailViewModel : BindableBase
	{
		/// <summary>
		/// 画像の IsEmpty が変更された場合に発生します。
		/// </summary>
		public event EventHandler OnImageItemChanged;

		/// <summary>
		/// 画像がドロップされた場合に発生します。
		/// </summary>
		public event EventHandler<DropEventArgs> ImageDropped;

		#region Binding Properties

		string layoutPath;
		/// <summary>
		/// Layout Xaml Path を設定、または取得します。
		/// </summary>
		public string LayoutPath
		{
			get
			{
				return this.layoutPath;
			}
			set
			{
				SetProperty(ref this.layoutPath, value);
				// OnLayoutChanged runs on every assignment, even when SetProperty finds the same
				// path, so each set reloads the layout and replaces all items.
				OnLayoutChanged();
			}
		}

		Layout currentLayout;
		/// <summary>
		/// 現在の Layout を設定、または取得します。
		/// </summary>
		public Layout CurrentLayout
		{
			get
			{
				return this.currentLayout;
			}
			set
			{
				SetProperty(ref this.currentLayout, value);
			}
		}

		FrameType type;
		/// <summary>
		/// フレームの種類を設定、または取得します。
		/// </summary>
		public FrameType Type
		{
			get
			{
				return this.type;
			}
			set
			{
				SetProperty(ref this.type, value);
			}
		}

		string frameComment;
		/// <summary>
		/// フレームコメントを設定、または取得します。
		/// </summary>
		public string FrameComment
		{
			get
			{
				return this.frameComment;
			}
			set
			{
				SetProperty(ref this.frameComment, value);
			}
		}

        void OnLayoutChanged()
		{
			// A new Layout with a fixed page size of 152.0 by 102.0 replaces the previous one
			// before the file is loaded.
			CurrentLayout = new Layout() { PageWidth = 152.0, PageHeight = 102.0 };
			CurrentLayout.LoadLayout(LayoutPath);
			LayoutVM = new EditableLayoutViewModel();
			// FrameComment and CorrectionStep are copied here only; later changes to either do not
			// reach the items already built.
			LayoutVM.FrameComment = FrameComment;
			LayoutVM.ImageList = new ObservableCollection<ImageItemViewModel>();
			int itemCount = CurrentLayout.GetFrameCount();
			// One image item is created per frame reported by the loaded layout, and each is
			// hooked so its changes surface as OnImageItemChanged and IsAllEmpty notifications.
			for ( int i = 0; i < itemCount; ++i )
			{
				var image = new EditableLayoutItemViewModel () {
					Step = (ImageCorrectionStep)CorrectionStep
				};
				image.PropertyChanged += item_PropertyChanged;
				LayoutVM.ImageList.Add ( image );
			}
			LayoutVM.TextList = new ObservableCollection<TextItemViewModel>();
            // LayoutVM is assigned above, which also hooks its events, before it is attached to
            // the layout and bound; Type is copied from the layout last, after loading.
            CurrentLayout.ViewModel = LayoutVM;
            CurrentLayout.BindProperties(false, false);
            Type = CurrentLayout.Type;
		}

		EditableLayoutViewModel layoutVM;
		/// <summary>
		/// 編集出来る LayoutViewModel を設定、または取得します。
		/// </summary>
		public EditableLayoutViewModel LayoutVM
		{
			get
			{
				return this.layoutVM;
			}
			set
			{
				// Only a different instance is processed: handlers leave the old one so it stops
				// forwarding selection and drops. IsAllEmpty is also raised because it reads the
				// new image list.
				if ( layoutVM != value )
				{
					if ( layoutVM != null )
					{
						layoutVM.SelectedItemChanged -= layoutVM_SelectedItemChanged;
						layoutVM.ImageDropped -= layoutVM_ImageDropped;
					}
					layoutVM = value;
					if ( layoutVM != null )
					{
						layoutVM.SelectedItemChanged += layoutVM_SelectedItemChanged;
						layoutVM.ImageDropped += layoutVM_ImageDropped;
					}
					OnPropertyChanged ( "LayoutVM" );
					OnPropertyChanged(this.GetPropSym(o => o.IsAllEmpty));
				}
			}
		}

		/// <summary>
		/// LayoutVM の SelectedItem が変更された際に呼び出されます。
		/// </summary>
		void layoutVM_SelectedItemChanged(object sender, EventArgs e)
		{
			// Every command's CanExecute depends on LayoutVM.Selection, so all eleven are
			// re-queried; the lazy getters create any command not yet built.
			DoTranslateCommand.RaiseCanExecuteChanged();
			DoRotateCommand.RaiseCanExecuteChanged();
			DoScaleCommand.RaiseCanExecuteChanged();
			DoRotate90Command.RaiseCanExecuteChanged();
			ChangeAutoCorrectCommand.RaiseCanExecuteChanged();
			ChangeApfColorCommand.RaiseCanExecuteChanged();
			DoBrightnessCommand.RaiseCanExecuteChanged();
			DoSharpnessCommand.RaiseCanExecuteChanged();
			ClearItemCommand.RaiseCanExecuteChanged();
			OpenImagingWindowCommand.RaiseCanExecuteChanged();
			OpenTextEditWindowCommand.RaiseCanExecuteChanged();
		}
		
		/// <summary>
		/// 画像が変更された際に呼び出されます。
		/// </summary>
		void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Raised for any property change on any frame item, with null sender and arguments.
			if ( OnImageItemChanged != null )
			{
				OnImageItemChanged ( null, null );
			}
			OnPropertyChanged(this.GetPropSym(o => o.IsAllEmpty));
		}

		/// <summary>
		/// 画像がドロップされた際に呼び出されます。
		/// </summary>
		void layoutVM_ImageDropped(object sender, DropEventArgs e)
		{
			if ( ImageDropped != null )
			{
				// Re-raised with this view model as sender and the original arguments.
				ImageDropped(this, e);
			}
		}

		ObservableCollection<FontFamily> fontList;
		/// <summary>
		/// 使用可能なフォントリストを設定、または取得します。
		/// </summary>
		public ObservableCollection<FontFamily> FontList
		{
			get
			{
				return this.fontList;
			}
			set
			{
				SetProperty(ref this.fontList, value);
			}
		}

		int correctionStep;
		/// <summary>
		/// 自動補正方式を設定、または取得します。
		/// </summary>
		public int CorrectionStep
		{
			get
			{
				return this.correctionStep;
			}
			set
			{
				SetProperty(ref this.correctionStep, value);
			}
		}

		/// <summary>
		/// フレームの数を取得します。
		/// </summary>
		public int ImageFrameCount
		{
			get
			{
				// LayoutVM exists only after LayoutPath has been set, so this and the other
				// list-based properties need that first.
				return LayoutVM.ImageList.Count();
			}
		}
        /// <summary>
        /// 現在のフレームで使用されている画像を取得します。
        /// </summary>
        public IEnumerable<Uri> CurrentUsedImages
        {
            get
            {
                // Deferred query: items without ImgSource are skipped, and the list is read each
                // time the result is enumerated.
                return from o in LayoutVM.ImageList.OfType<EditableLayoutItemViewModel>()
                       where o.ImgSource != null
                       select o.ImgSource.Path;
            }
        }

		/// <summary>
		/// Layout のサイズを取得します。
		/// </summary>
		public Size FrameSize
		{
			get
			{
				FrameworkElement element = CurrentLayout.OriginalLayout;
				return new Size(element.Width, element.Height);
			}
		}

		/// <summary>
		/// レイアウトに使用されている画像が空かどうかを判定する値を取得します。
		/// </summary>
		public bool IsAllEmpty
		{
			get
			{
                // All returns true for an empty list, so a layout with zero frames counts as all
                // empty.
                return LayoutVM.ImageList.All(o => o.IsEmpty);
			}
		}

		#endregion

		/// <summary>
		/// Ctrl キーが押されているかどうかを判定します。
		/// </summary>
		/// <returns></returns>
		bool IsCtrlPressed()
		{
			// Either Ctrl key counts; translate and scale use it to switch to a tenth-size step.
			return (Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) == KeyStates.Down ||
				(Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) == KeyStates.Down;
		}

		#region Edting Command

		RelayCommand<string> doTranslateCommand;
		/// <summary>
		/// 選択されているアイテムを移動させるコマンドを取得します。
		/// </summary>
		public RelayCommand<string> DoTranslateCommand
		{
			get
			{
				return doTranslateCommand
					?? ( doTranslateCommand = new RelayCommand<string>(DoTranslate, CanEditItem) );
			}
		}

		private void DoTranslate(string parameter)
		{
			if ( LayoutVM.SelectedItem == null )
				return;

			// The parameter is a point string parsed by Point.Parse; with Ctrl held, "0,-1" moves
			// by (0, -0.1). Moved text is then checked against the layout's width and height.
			bool ctrl = IsCtrlPressed();
			double ratio = ctrl ? 0.1 : 1.0;
			Point pt = Point.Parse(parameter);
			LayoutVM.SelectedItem.Translate(pt.X * ratio, pt.Y * ratio);
			if (LayoutVM.Selection == SelectionType.Text)
			{
				var text = LayoutVM.SelectedItem as TextItemViewModel;
				ValidateTextTranslate(text);
			}
		}

		/// <summary>
		/// 指定された文字が確認しやすい位置に移動されているかどうかを確認します。
		/// </summary>
		/// <param name="text"></param>
		void ValidateTextTranslate(TextItemViewModel text)
		{
			if (text == null)
				return;

			text.ValidateTransform(LayoutVM.LayoutWidth, LayoutVM.LayoutHeight);
		}

        /// <summary>
        /// レイアウト内のすべての文字が確認しやすい位置に移動されているかどうかを確認します。
        /// </summary>
        public void ValidateAllTextItems()
        {
            // Runs the same width and height check over every text item, not only the selected
            // one.
            foreach (var item in LayoutVM.TextList)
                ValidateTextTranslate(item);
        }

		RelayCommand<string> doRotateCommand;
		/// <summary>
		/// 選択されているアイテムを回転させるコマンドを取得します。
		/// </summary>
		public RelayCommand<string> DoRotateCommand
		{
			get
			{
				return doRotateCommand
					?? ( doRotateCommand = new RelayCommand<string>(DoRotate, CanEditItem) );
			}
		}

		private void DoRotate(string parameter)
		{
			if ( LayoutVM.SelectedItem == null )
				return;
			// The parameter is parsed as an angle in degrees form by double.Parse, using the
			// current culture.
			LayoutVM.SelectedItem.RotateAngle(double.Parse(parameter));
		}

		RelayCommand<string> doScaleCommand;
		/// <summary>
		/// 選択されているアイテムを拡大・縮小させるコマンドを取得します。
		/// </summary>
		public RelayCommand<string> DoScaleCommand
		{
			get
			{
				return doScaleCommand
					?? ( doScaleCommand = new RelayCommand<string>(DoScale, CanEditItem) );
			}
		}

		private void DoScale(string parameter)
		{
			if ( LayoutVM.SelectedItem == null )
				return;
			bool ctrl = IsCtrlPressed();
			double ratio = ctrl ? 0.1 : 1.0;
			// The step is the parameter times 0.02 for images or 0.05 otherwise, then times 0.1
			// with Ctrl: "1" on an image gives 0.02, or 0.002 with Ctrl.
			double scale = double.Parse(parameter);
			if (LayoutVM.Selection == SelectionType.Image)
			{
				scale *= 0.02;
			}
			else
			{
				scale *= 0.05;
			}
			LayoutVM.SelectedItem.Scale(scale * ratio);
		}

		RelayCommand<string> doRotate90Command;
		/// <summary>
		/// 選択されているアイテムを面で回転させるコマンドを取得します。
		/// </summary>
		public RelayCommand<string> DoRotate90Command
		{
			get
			{
				return doRotate90Command
					?? ( doRotate90Command = new RelayCommand<string>(DoRotate90, CanEditItem) );
			}
		}

		private void DoRotate90(string parameter)
		{
			if ( LayoutVM.SelectedItem == null )
				return;
			// The parameter is parsed as an integer and passed to Rotate.
			LayoutVM.SelectedItem.Rotate(int.Parse(parameter));
		}

		RelayCommand changeAutoCorrectCommand;
		/// <summary>
		/// 選択されている画像への自動補正の設定を変更するコマンドを取得します。
		/// </summary>
		public RelayCommand ChangeAutoCorrectCommand
		{
			get
			{
				return changeAutoCorrectCommand
					?? ( changeAutoCorrectCommand = new RelayCommand(ChangeAutoCorrect, CanImageCorrection) );
			}
		}

        private void ChangeAutoCorrect()
        {
            // The scheduler is captured on the calling thread. The continuation, running back on
            // it, flips Correct after a 10 ms delay on the pool and reads the selection at that
            // time, not when the command ran.
            var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Run(async () =>
            {
                await Task.Delay(10);
            }).ContinueWith(_ =>
            {
                var image = LayoutVM.SelectedImage;
                if (image != null)
                {
                    bool flag = image.Parameter.Apf.Correct;
                    image.Parameter.Apf.Correct = !flag;
                }
            }, scheduler);
        }

		RelayCommand<string> changeApfColorCommand;
		/// <summary>
		/// 選択されている画像への自動色補正の設定を変更するコマンドを取得します。
		/// </summary>
		public RelayCommand<string> ChangeApfColorCommand
		{
			get
			{
				return changeApfColorCommand
					?? ( changeApfColorCommand = new RelayCommand<string>(ChangeApfColor, CanImageCorrection) );
			}
		}
		
		private void ChangeApfColor(string parameter)
		{
			var image = LayoutVM.SelectedImage;
			if (image != null)
			{
				// Enum.Parse throws for a name not in ApfColor. Choosing the color already set
				// resets it to None, so the command toggles.
				ApfColor color = (ApfColor)Enum.Parse(typeof(ApfColor), parameter);
				if (image.Parameter.Apf.Color == color)
				{
					// 一度無効にする
					image.Parameter.Apf.Color = ApfColor.None;
				}
				else
				{
					image.Parameter.Apf.Color = color;
				}
			}
		}

		RelayCommand<string> doBrightnessCommand;
		/// <summary>
		/// 選択されている画像の明るさを変更するコマンドを取得します。
		/// </summary>
		public RelayCommand<string> DoBrightnessCommand
		{
			get
			{
				return doBrightnessCommand
					?? ( doBrightnessCommand = new RelayCommand<string>(DoBrightness, CanImageCorrection) );
			}
		}

		private void DoBrightness(string parameter)
		{
			// The parameter is parsed before the null check, so a bad value throws even with no
			// image selected; brightness is changed relative to its current value.
			int diff = int.Parse(parameter);
			ImageSourceController image = LayoutVM.SelectedImage;
			if (image != null)
			{
				image.Parameter.Apf.Brightness += diff;
			}
		}

		RelayCommand<string> doSharpnessCommand;
		/// <summary>
		/// 選択されている画像の鮮明さを変更するコマンドを取得します
		/// </summary>
		public RelayCommand<string> DoSharpnessCommand
		{
			get
			{
				return doSharpnessCommand
					?? ( doSharpnessCommand = new RelayCommand<string>(DoSharpness, CanImageCorrection) );
			}
		}

		private void DoSharpness(string parameter)
		{
			// Same pattern as DoBrightness: a relative change, with the parameter parsed before
			// the image check.
			int diff = int.Parse(parameter);
			ImageSourceController image = LayoutVM.SelectedImage;
			if (image != null)
			{
				image.Parameter.Apf.Sharpness += diff;
			}
		}

		RelayCommand clearItemCommand;
		/// <summary>
		/// 選択されているアイテムをクリアするコマンドを取得します。
		/// </summary>
		public RelayCommand ClearItemCommand
		{
			get
			{
				return clearItemCommand
					?? ( clearItemCommand = new RelayCommand(ClearItem, CanEditItem) );
			}
		}
		
		private void ClearItem()
		{
			if ( LayoutVM.SelectedItem == null )
				return;
			LayoutVM.ClearSelectedItem();
		}

		RelayCommand openImagingWindowCommand;
		/// <summary>
		/// 選択されている画像の編集画面をオープンするコマンドを取得します。
		/// </summary>
		public RelayCommand OpenImagingWindowCommand
		{
			get
			{
				return openImagingWindowCommand
					?? ( openImagingWindowCommand = new RelayCommand(OpenImagingWindow, CanImageCorrection) );
			}
		}

		private void OpenImagingWindow()
		{
			if ( LayoutVM.SelectedItem == null )
				return;
			// The cast relies on CanImageCorrection allowing this command only with an image
			// selected. The dialog edits a clone, so the original is untouched unless the dialog
			// is accepted.
			ImageSourceController original = ( (EditableLayoutItemViewModel)LayoutVM.SelectedItem ).ImgSource;
			ImageSourceController clone = original.Clone() as ImageSourceController;
			// Major OS version 6 or later gets Rgba128Float, otherwise Bgr24. The pixel limit is
			// the larger maximized screen side, e.g. 1920 for 1920 by 1040.
			clone.ViewFormat = Environment.OSVersion.Version.Major >= 6 ? PixelFormats.Rgba128Float : PixelFormats.Bgr24;
			clone.UseThumbnail = false;
			clone.UseIntermediateImage = false;
			clone.MaxPixelSize = (int)System.Math.Max ( SystemParameters.MaximizedPrimaryScreenWidth, SystemParameters.MaximizedPrimaryScreenHeight );
			clone.LoadImage ( false );
			ImagingWindow window = new ImagingWindow(clone)
			{
				Owner = App.Current.MainWindow
			};

			if (window.ShowDialog() == true)
			{
				// Only an accepted dialog copies every parameter back to the original, after which
				// Dirty is cleared.
				original.CopyParameters(clone, ImageSourceController.CopyParameterOptions.All);
				original.Dirty = false;
			}
		}

		RelayCommand openTextEditWindowCommand;
		/// <summary>
		/// テキスト編集画面をオープンするコマンドを取得します。
		/// </summary>
		public RelayCommand OpenTextEditWindowCommand
		{
			get
			{
				return openTextEditWindowCommand
					?? ( openTextEditWindowCommand = new RelayCommand(OpenTextEditWindow, CanOpenTextEditWindow) );
			}
		}
		
		/// <summary>
		/// テキスト編集画面をオープンします。
		/// </summary>
		private void OpenTextEditWindow()
		{
			// With no text selected the same command adds a new text item instead of editing one.
			if (LayoutVM.Selection != SelectionType.Text)
			{
				AddText();
				return;
			}
			TextItemViewModel text = LayoutVM.SelectedItem as TextItemViewModel;
			EditText(text);
		}

		#region CanExecute

		/// <summary>
		/// 文字を追加出来るかどうか判定します。
		/// </summary>
		/// <returns></returns>
		private bool CanOpenTextEditWindow()
		{
			// Enabled while fewer than three text items exist, matching AddText's limit, or when a
			// text item is selected so it can be edited.
			if (LayoutVM.TextList.Count() < 3 || LayoutVM.Selection == SelectionType.Text)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 画像編集できるかどうか判定します。
		/// </summary>
		/// <returns></returns>
		private bool CanImageCorrection(string param)
		{
			return CanImageCorrection();
		}

		/// <summary>
		/// 画像編集できるかどうか判定します。
		/// </summary>
		/// <returns></returns>
		private bool CanImageCorrection()
		{
			// Only an image selection allows the correction commands and the imaging window.
			if (LayoutVM.Selection != SelectionType.Image)
				return false;
			else
				return true;
		}

		private bool CanEditItem(string param)
		{
			return CanEditItem();
		}

		/// <summary>
		/// 現在選択されているアイテムが編集権限を持つかどうか判定します。
		/// </summary>
		/// <returns></returns>
		private bool CanEditItem()
		{
			// Any selection other than None and EmptyImage allows editing, so both filled images
			// and text qualify.
			if (LayoutVM.Selection == SelectionType.None ||
                LayoutVM.Selection == SelectionType.EmptyImage)
				return false;
			else
				return true;
		}

		#endregion

		/// <summary>
		/// テキストボックスを追加します。
		/// </summary>
		public void AddText()
		{
			// Three text items is the cap, the same limit CanOpenTextEditWindow checks.
			if (LayoutVM.TextList.Count() >= 3)
			{
				Log.OutputLog(LogLevel.Warn, "Text is already exist more than 3 items...  Skip AddText");
				return;
			}

			TextEditWindow window = new TextEditWindow
			{
				Owner = App.Current.MainWindow,
				FontList = FontList
			};
			window.ShowDialog();
			if (window.IsCommited == true)
			{
				var setting = new TextSetting()
				{
					Text = window.TextStrings,
					Color = window.GetColor(),
					IsBold = window.IsBold,
					IsItalic = window.IsItalic,
					IsUnderLine = window.IsUnderLine,
					Alignment = window.Alignment,
					FontFamilyName = window.SelectedFont.Source,
				};
				// An empty or null text discards the dialog result without adding anything.
				if (String.IsNullOrEmpty(setting.Text))
					return;

				var text = new TextItemViewModel(setting);
				LayoutVM.TextList.Add(text);
				// The new item becomes the selection, which re-queries the commands through
				// SelectedItemChanged.
				LayoutVM.SelectedItem = text;
			}
		}

		/// <summary>
		/// テキストの情報を編集します。
		/// </summary>
		public void EditText(TextItemViewModel text)
		{
			// The dialog is filled from the existing text's settings; translate, scale and rotate
			// are carried into the new setting below so the edited text keeps its placement.
			var source = text.Model;
			TextEditWindow window = new TextEditWindow
			{
				Owner = App.Current.MainWindow,
				FontList = FontList,
				TextStrings = source.Text,
				IsBold = source.IsBold,
				IsItalic = source.IsItalic,
				IsUnderLine = source.IsUnderLine,
				Alignment = source.Alignment,
				SelectedFont = new FontFamily(source.FontFamilyName)
			};
			window.SetColor(source.Color);
			window.ShowDialog();
			if (window.IsCommited == true)
			{
				var setting = new TextSetting()
				{
					Text = window.TextStrings,
					Color = window.GetColor(),
					IsBold = window.IsBold,
					IsItalic = window.IsItalic,
					IsUnderLine = window.IsUnderLine,
					Alignment = window.Alignment,
					FontFamilyName = window.SelectedFont.Source,
					Translate = source.Translate,
					Scale = source.Scale,
					Rotate = source.Rotate
				};
				// Returning before ClearItem keeps the original text when the edit leaves it
				// empty.
				if (String.IsNullOrEmpty(setting.Text))
					return;

				// ClearItem removes the current selection, not the text argument, so this
				// replacement assumes that text is selected, as OpenTextEditWindow ensures.
				ClearItem();
				var textItem = new TextItemViewModel(setting);
				LayoutVM.TextList.Add(textItem);
				LayoutVM.SelectedItem = textItem;
			}
		}

		#endregion
	}
}
