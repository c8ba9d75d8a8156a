/*
 * Represents one whole layout: its base image path, dimensions, preset index, thumbnail and copy
 * count, plus the frames it contains. Each FrameData in turn holds its own photos, so LayoutData
 * is the root of a layout, frame and photo tree. Setters notify through BindableBase.SetProperty.
 */
using BaseLibrary.Common;
using PRIVARA.OrderController.Imaging;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace PRIVARA.LayoutManager.Model
{
    // レイアウトを保持するクラス
    class LayoutData : BindableBase
    {
        private string layoutPath;
        // レイアウト画像の更地パス
        public string LayoutPath
        {
            get { return layoutPath; }
            set { SetProperty(ref layoutPath, value); }
        }
        /// <summary>
        /// Starts null, so a collection must be assigned before frames can be added.
        /// </summary>
        private ObservableCollection<FrameData> frameDataList;
        public ObservableCollection<FrameData> FrameDataList
        {
            get { return frameDataList; }
            set { SetProperty(ref frameDataList, value); }
        }
        private double width;
        public double Width
        {
            get { return width; }
            set { SetProperty(ref width, value); }
        }
        private double height;
        public double Height
        {
            get { return height; }
            set { SetProperty(ref height, value); }
        }
        /// <summary>
        /// Defaults to 0 when never assigned, and no range check is made here.
        /// </summary>
        private int presetIndex;
        public int PresetIndex
        {
            get { return presetIndex; }
            set { SetProperty(ref presetIndex, value); }
        }
        private ImageSource thumbnail = null; // レイアウトのサムネイル
        public ImageSource Thumbnail
        {
            get { return thumbnail; }
            set { SetProperty(ref thumbnail, value); }
        }
        /// <summary>
        /// This is a layout-level count kept apart from each FrameData.Copies; nothing here ties
        /// the two together.
        /// </summary>
        private int copies; // 枚数
        public int Copies
        {
            get { return copies; }
            set { SetProperty(ref copies, value); }
        }
    }
}
