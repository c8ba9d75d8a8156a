using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FenriDex
{
	using FenriDex.Common;

	// フレームに入っている画像を扱う
	// また、フレームのサイズも扱うこともある
	public class ImageItemViewModel: LayoutItemViewModel
	{
		#region - Field & Property -
		public event EventHandler<DropEventArgs> ImageDropped;

		protected static ImageSource _emptyImage;

		private ImageSource source;

		private bool showEmptyImage = true;

		public virtual ImageSource Source
		{
			get
			{
				// An unset source reads as the shared placeholder, so a bound Image shows it while
				// IsEmpty stays true.
				return this.source ?? _emptyImage;
			}
			set { SetProperty(ref this.source, value, "Source"); }
		}

		public bool ShowEmptyImage
		{
			get { return this.showEmptyImage; }
			set { SetProperty(ref this.showEmptyImage, value, "ShowEmptyImage"); }
		}

		public virtual bool IsEmpty
		{
			get { return this.source == null; }
		}
		#endregion

		#region - Constructor -
		static ImageItemViewModel()
		{
			_emptyImage = new BitmapImage(
				new Uri("pack://application:,,,/FenriDex;component/Images/generic_picture.png"));

			// Frozen so the one static placeholder can be shared across instances and threads.
			if (_emptyImage.CanFreeze)
			{
				_emptyImage.Freeze();
			}
		}

		public ImageItemViewModel()
		{
		}
		#endregion

		#region - Command -

		private RelayCommand<object> dropImageCommand;
		public RelayCommand<object> DropImageCommand
		{
			// Created on first use and reused.
			get { return dropImageCommand ?? (dropImageCommand = new RelayCommand<object>(DropImage)); }
		}

		private void DropImage(object parameter)
		{
			// Runs before ImageDropped so handlers see the new Source.
			this.OnDropImage(parameter);

			// レイアウトクラスにイベントを発行する
			var handler = this.ImageDropped;
			if (handler != null)
			{
				handler(this, new DropEventArgs(parameter));
			}
		}

		#endregion

		// ドロップされた時の処理を追加で行いたい場合はオーバーライドする
		protected virtual void OnDropImage(object parameter)
		{
			var data = parameter as IDataObject;

			// Anything that is not an IDataObject is ignored.
			if (data == null)
			{
				return;
			}
			if (data.GetDataPresent(DataFormats.Bitmap))
			{
				// ペースト
				var clipboardImage = data.GetData(DataFormats.Bitmap);
				// Any bitmap is kept, whether drawn here or pasted from another application; an
				// object that is not a bitmap sets Source to null, which shows the placeholder.
				Source = clipboardImage as BitmapSource;
			}
			else
			{
				// ドロップ
				var droppedText = data.GetData(DataFormats.Text);

				// Dropped text is passed on as the image location.
				var text = droppedText as string;
				var droppedImage = BaseLibrary.Common.ImageHelper.LoadImage(text);
				Source = droppedImage;
			}
		}

		// Resetを実装する
		public override void Reset()
		{
			base.Reset();
			// Cleared to null, so the placeholder shows and IsEmpty is true again.
			Source = null;
		}
	}
}
