/*
 * A base view model for one frame of a layout. It raises change notifications through SetProperty
 * for the frame's size, the element it is bound to and its selection state. Layout.BindProperties
 * fills OriginalItem and binds a selection adorner to IsSelected. The translate, scale, rotate and
 * Reset methods are empty virtual methods for subclasses to override; ImageItemViewModel overrides
 * Reset and calls this one first.
 */
namespace FenriDex
{
	using System.Windows;
	using System.Windows.Controls;
	using FenriDex.Common;

	// フレームに入っている画像や文字列を扱う
	// また、フレームのサイズも扱うこともある
	public class LayoutItemViewModel: BindableBase
	{
		#region - Field & Property -
		private double frameWidth;
		public double FrameWidth
		{
			get { return this.frameWidth; }
			set { SetProperty(ref this.frameWidth, value, "FrameWidth"); }
		}

		private double frameHeight;
		public double FrameHeight
		{
			get { return this.frameHeight; }
			set { SetProperty(ref this.frameHeight, value, "FrameHeight"); }
		}

		private FrameworkElement originalItem;
		public FrameworkElement OriginalItem
		{
			get { return this.originalItem; }
			set { SetProperty(ref this.originalItem, value, "OriginalItem"); }
		}

		private bool isSelected;
		public bool IsSelected
		{
			get { return this.isSelected; }
			set { SetProperty(ref this.isSelected, value, "IsSelected"); }
		}
		#endregion

		#region - Constructor -
		public LayoutItemViewModel()
		{
		}
		#endregion

		#region - Translating -
		public virtual void Translate(double x, double y)
		{
		}

		public virtual void Scale(double scale)
		{
		}

		public virtual void RotateAngle(double angle)
		{
		}

		public virtual void Rotate(int rot)
		{
		}


		#endregion

		public virtual void Reset()
		{
		}
	}
}
