/*
 * Bundles the settings for editing a single photo, covering its geometry, its fitting into the
 * frame, the correction-module arguments and red-eye marks. EditPhotoInfo pairs one of these with
 * a photo path. Every setter notifies through BindableBase.SetProperty.
 */
using BaseLibrary.Common;
using System.Collections.ObjectModel;
using System.Windows;

namespace PRIVARA.LayoutManager.Model
{
    // 画像編集パラメータを保持するクラス
    public class ImageEditParam : BindableBase
    {
        /// <summary>
        /// A plain int with no range check; allowed values are left to the code that reads it.
        /// </summary>
        private int rotate;
        public int Rotate
        {
            get { return rotate; }
            set { SetProperty(ref rotate, value); }
        }
        private PRIVARA.OrderController.Imaging.FittingType fittingMode;
        public PRIVARA.OrderController.Imaging.FittingType FittingMode
        {
            get { return fittingMode; }
            set { SetProperty(ref fittingMode, value); }
        }
        /// <summary>
        /// This is kept separate from Rotate, and nothing here keeps the two consistent.
        /// </summary>
        private PRIVARA.OrderController.Imaging.TransformData transform;
        public PRIVARA.OrderController.Imaging.TransformData Transform //回転、反転情報
        {
            get { return transform; }
            set { SetProperty(ref transform, value); }
        }
        /// <summary>
        /// Size is a WPF value type, so this reads as 0 x 0 rather than null until it is set.
        /// </summary>
        private Size frameSize; // DPdataだけじゃなくて画像編集にも使う
        public Size FrameSize
        {
            get { return frameSize; }
            set { SetProperty(ref frameSize, value); }
        }
        /// ここから加工モジュールの引数
        private PRIVARA.OrderController.Imaging.CorrectionParam param;
        public PRIVARA.OrderController.Imaging.CorrectionParam Param
        {
            get { return param; }
            set { SetProperty(ref param, value); }
        }
        /// ここまで加工モジュールの引数
        private ObservableCollection<Point> redeyePointList;
        /// <summary>
        /// Points are stored as given. A new collection notifies through SetProperty, while edits
        /// inside it are reported by the collection.
        /// </summary>
        public ObservableCollection<Point> RedeyePointList
        {
            get { return redeyePointList; }
            set { SetProperty(ref redeyePointList, value); }
        }
        private bool isFrontPrint;
        public bool IsFrontPrint
        {
            get { return isFrontPrint; }
            set { SetProperty(ref isFrontPrint, value); }
        }
    }
}
