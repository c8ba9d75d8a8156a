/*
 * Presents one registered frame to the setup screens. It wraps a FrameInfo and reads and writes
 * the frame's path, name and category ids through it. On construction it loads the frame's layout
 * file through FenriDex to fill in a thumbnail, a piece count and a size text. The storage adapter
 * on the SetupModel chooses which file is loaded, and the configuration's category list supplies
 * the names shown in CategoryString. Only a name change raises Modified, which the owning settings
 * view model listens to for its edit flag.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;
using FenriDex;
using Res = PRIVARA.LayoutManager.Properties.Resources;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    /// <summary>
    /// 枠の1項目のビューモデルクラス
    /// </summary>
    class FrameItemViewModel : BindableBase
    {
        #region member variables
        private SetupModel Model { get; set; }
        private FrameInfo FrameInfo { get; set; }
        private CategoryList Categories { get; set; }
        public event EventHandler Modified;
        private System.Windows.Media.ImageSource thumbnail;
        private int pieces;
        private string frameSize;
        #endregion // member variables

        #region protected methods
        /// <summary>
        /// 編集フラグを立てる
        /// </summary>
        private void OnModified()
        {
            if (this.Modified != null)
            {
                // Raised with a null sender and null arguments, so a handler cannot tell from the
                // event itself which item changed.
                this.Modified(null, null);
            }
        }
        #endregion // protected methods

        #region public properties
        /// <summary>
        /// サムネール
        /// </summary>
        public System.Windows.Media.ImageSource Thumbnail
        {
            get { return this.thumbnail; }
            set { SetProperty(ref this.thumbnail, value); }
        }
        
        /// <summary>
        /// 枠のパス
        /// </summary>
        public string FramePath
        {
            // Writes straight into the shared FrameInfo and notifies bindings, but unlike
            // FrameName it does not raise Modified.
            get { return FrameInfo.Path; }
            set
            {
                FrameInfo.Path = value;
                OnPropertyChanged("FramePath");
            }
        }

        /// <summary>
        /// 枠の名称
        /// </summary>
        public string FrameName
        {
            get { return FrameInfo.Name; }
            set
            {
                FrameInfo.Name = value;
                OnPropertyChanged("FrameName");
                OnModified();
            }
        }

        /// <summary>
        /// 連枠コマ数
        /// </summary>
        public int Pieces
        {
            get { return pieces; }
            set { SetProperty(ref this.pieces, value); }
        }

        /// <summary>
        /// 枠寸法
        /// </summary>
        public string FrameSize
        {
            get { return frameSize; }
            protected set { SetProperty(ref this.frameSize, value); }
        }

        /// <summary>
        /// 内部枠フラグ
        /// </summary>
        public bool IsEmbeded
        {
            // Read-only here. The settings view model refuses removal of any selection that
            // contains an embedded frame.
            get { return FrameInfo.IsEmbeded; }
        }

        /// <summary>
        /// Hands out the FrameInfo's own collection, so category edits made elsewhere on that
        /// FrameInfo show up here without a new assignment.
        /// </summary>
        public ObservableCollection<int> CategoryIndexList
        {
            get { return FrameInfo.Categories; }
            set 
            {
                FrameInfo.Categories = value;
                OnPropertyChanged("CategoryIndexList");
            }
        }

        /// <summary>
        /// カテゴリ一覧
        /// </summary>
        public string CategoryString
        {
            get
            {
                string result = string.Empty;
                // Keeps configuration order, not the frame's id order. For example, with
                // categories {1 "A", 2 "B", 3 "C"} and frame ids [3, 1], the result is "A, C".
                // With no matching ids it is an empty string.
                var targets = this.Categories.Where(o => this.FrameInfo.Categories.Any(i => i == o.CategoryId)).Select(o => o.Name);
                result = string.Join(", ", targets);
                return result;
            }
        }
        #endregion // public properties

        /// <summary>
        /// ランタイム用コンストラクタ
        /// </summary>
        /// <param name="model"></param>
        /// <param name="frame"></param>
        public FrameItemViewModel(SetupModel model, FrameInfo frame)
        {
            this.Model = model;
            this.FrameInfo = frame;
            // Categories holds the configuration's list itself, so CategoryString reflects
            // whatever that list contains when it is read.
            this.Categories = model.Config.CategoryList;

            var layout = new FenriDex.Layout()
            {
                // 設計時モードでカテゴリ管理する時に、枠を開こうとした時に(.NETアセンブリの)
                // 例外を投げないようにプロパティ初期値の代わりに設定しておく
                PageWidth = 152,
                PageHeight = 102
            };

            // A false result still yields an item, but with placeholder values instead of layout
            // data.
            var result = layout.LoadLayout(model.StorageAdapter.SelectFrameFilePath(frame));
            if (result)
            {
                //-----------------------------------------------------
                // 枠データのロードに成功した場合
                //-----------------------------------------------------
                this.Thumbnail = layout.Thumbnail;
                // Number of frames (pieces) the layout defines.
                this.Pieces = layout.GetFrameCount();
                switch (layout.Type)
                {
                    case FenriDex.FrameType.Free:      // サイズなし（用紙・写真に合わせる）
                        this.FrameSize = "---";
                        break;

                    case FenriDex.FrameType.FixedAspect: // 比率固定（拡大縮小可）
                        // N2 formats with two decimals in the current culture, for example "89.00*
                        // x 127.00*". The asterisks mark a nominal size that the frame may scale from.
                        this.FrameSize = string.Format("{0:N2}* x {1:N2}*", layout.OriginalLayout.Width, layout.OriginalLayout.Height);
                        break;

                    case FenriDex.FrameType.FixedSize: // サイズ固定
                        this.FrameSize = string.Format("{0:N2} x {1:N2}", layout.OriginalLayout.Width, layout.OriginalLayout.Height);
                        break;

                    // Any other frame type is shown like a fixed size, without the asterisks.
                    default:
                        this.FrameSize = string.Format("{0:N2} x {1:N2}", layout.OriginalLayout.Width, layout.OriginalLayout.Height);
                        break;
                }
            }
            else
            {
                //-----------------------------------------------------
                // 枠データのロードに失敗した場合、見本画像を表示する
                //-----------------------------------------------------
                this.Thumbnail = new System.Windows.Media.Imaging.BitmapImage(
                    new Uri("pack://application:,,,/PrireMex;component/Assets/Images/Unknown.bmp"));
                // Zero pieces and "***" mark a frame whose file failed to load, which keeps it
                // apart from the "---" of a free-size frame.
                this.Pieces = 0;
                this.FrameSize = "***";
            }
            // Forces a full collection once per constructed item, after the local layout object is
            // no longer used.
            System.GC.Collect();
        }

        /// <summary>
        /// frameInfoを保持しているFrameオブジェクトを取得する
        /// </summary>
        /// <returns></returns>
        public FrameInfo GetFrame()
        {
            // Returns the same FrameInfo instance the item was built with. The settings view model
            // compares these references to find a frame again after it rebuilds every item.
            return FrameInfo;
        }
    }
}
