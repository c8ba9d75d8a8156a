/*
 * Lets photos be placed into the editable slots of a layout and keeps the selected slot's image
 * exposed to the view. Both load paths first resize a free frame with a single item from the first
 * photo. They then attach photos to editable slots in order, move the selection and set the frame
 * date from the first editable slot. Selection changes copy the selected editable slot's image
 * into SelectedImage and then raise SelectedItemChanged.
 */
using System;
using System.Linq;

using BaseLibrary.Common;
using FenriDex;
using PRIVARA.OrderController.Imaging;
using PRIVARA.OrderController.Logging;
using System.Collections.Generic;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class EditableLayoutViewModel : LayoutViewModel
    {
        public event EventHandler SelectedItemChanged;
        private ImageSourceController selectedImage;
        public ImageSourceController SelectedImage
        {
            get { return this.selectedImage; }
            set
            {
                SetProperty(ref this.selectedImage, value);
            }
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // Items that are not editable clear SelectedImage, so it never keeps showing the
            // previous slot's photo.
            if (this.SelectedItem as EditableLayoutItemViewModel != null)
            {
                SelectedImage = ((EditableLayoutItemViewModel)this.SelectedItem).ImgSource;
            }
            else
            {
                SelectedImage = null;
            }
            if (SelectedItemChanged != null)
            {
                // Listeners get a null sender and null arguments, so they must read SelectedImage
                // themselves.
                SelectedItemChanged(null, null);
            }
        }

        public void AttachImages(IEnumerable<string> imagePathList)
        {
            // Every editable slot is emptied first, so an empty path list acts as a reset that
            // leaves all slots blank.
            foreach (var item in this.ImageList.OfType<EditableLayoutItemViewModel>())
            {
                item.ImgSource = null;
            }
            // リセット時はここまで
            if (imagePathList.Count() == 0) { return; }
            // サイズを再計算
            RefreshLayoutSize(imagePathList);
            // 一括ロードの場合は残りのイメージ領域をすべて埋める
            var imageList = this.ImageList.OfType<EditableLayoutItemViewModel>().Zip(imagePathList, (first, second) => new{first = first, second = second});
            foreach (var item in imageList)
            {
                var editable = item.first as EditableLayoutItemViewModel;
                editable.AttacheImage(item.second);
            }
            // The last item of the whole list is selected, whether or not it is editable.
            this.SelectedItem = this.ImageList.LastOrDefault();
            FrameDateTime = GetFirstImageTakenDate();
        }

        public void AttachImagesFromCurrentSelection(IEnumerable<string> imagePathList)
        {
            // Unlike AttachImages, nothing is cleared here, and the call does nothing unless an
            // image item is selected and paths are given.
            var image = this.SelectedItem as ImageItemViewModel;
            if (image == null) { return; }
            if (imagePathList.Count() == 0) { return; }
            // サイズを再計算
            RefreshLayoutSize(imagePathList);
            // 現在選択中のイメージ以降を領域を埋める
            int index = this.ImageList.IndexOf(image);
            // Starts at the selected slot. Earlier slots keep their photos, and slots that are not
            // editable are passed over.
            var rest = this.ImageList.Skip(index).OfType<EditableLayoutItemViewModel>();
            var zipImageList = rest.Zip(imagePathList, (first, second) => new { first = first, second = second });
            foreach (var item in zipImageList)
            {
                var editable = item.first as EditableLayoutItemViewModel;
                editable.AttacheImage(item.second);
            }
            // The first pair is the selected slot itself when it is editable, so the selection does
            // not move.
            this.SelectedItem = zipImageList.FirstOrDefault().first;
            FrameDateTime = GetFirstImageTakenDate();
        }

        /// <summary>
        /// フレームに設定されているイメージをもとに、
        /// フレームの日時を設定して返す
        /// <para>イメージがない場合は null を返す</para>
        /// </summary>
        private DateTime? GetFirstImageTakenDate()
        {
            // Only the first editable slot counts, so the result is null when that slot is empty,
            // even if later slots hold photos.
            var element = this.ImageList.OfType<EditableLayoutItemViewModel>().First();
            var path = element.ImgSource?.Path.LocalPath;
            return path == null ? (DateTime?)null : ImageHelper.GetImageTakenDate(path);
        }

        /// <summary>
        /// 指定したイメージをもとにフレームのサイズを再計算する
        /// </summary>
        private void RefreshLayoutSize(IEnumerable<string> imagePathList)
        {
            // Only the first path is measured. For a 4000 by 3000 photo, mag is 152 / 4000 =
            // 0.038, giving a 152 by 114 layout. The long side always becomes the width, so a
            // portrait photo gives a landscape frame.
            if (this.Type == FrameType.Free && this.ImageList.Count == 1)
            {
                // 特定条件を満たしている場合レイアウトのサイズを再計算する
                // レイアウトを作り直ししてもフリーレイアウトのサイズは戻さないのでここで作り直し
                var size = ImageHelper.GetImageSize(imagePathList.First());
                double max = Math.Max(size.Width, size.Height);
                double min = Math.Min(size.Width, size.Height);
                double mag = 152 / max;
                this.LayoutWidth = max * mag;
                this.LayoutHeight = min * mag;
                var img = this.ImageList.First();
                // UpdateLayout refreshes ActualWidth and ActualHeight for the new layout size
                // before they are copied to the frame.
                img.OriginalItem.UpdateLayout();
                img.FrameWidth = img.OriginalItem.ActualWidth;
                img.FrameHeight = img.OriginalItem.ActualHeight;
                Log.OutputLog(LogLevel.Debug, "Refresh Layout");
            }
        }

        protected override void OnImageDropped(object sender, DropEventArgs e)
        {
            var view = sender as ImageItemViewModel;
            if (view == null) { Log.OutputLog(LogLevel.Error, "invalid event"); return; }
            // The drop target becomes the selection before the base handler runs.
            this.SelectedItem = view;
            base.OnImageDropped(sender, e);
        }
    }
}
