/*
 * Holds everything about one frame of a layout, from its size and rotation to the photos placed in
 * it, the text and date printed on it, and its copy count. LayoutData keeps one of these per frame
 * in its FrameDataList, and each FrameData holds its own EditPhotoInfo list. Every setter goes
 * through BindableBase.SetProperty for change notification.
 */
using BaseLibrary.Common;
using System.Collections.ObjectModel;
using System.Windows.Media;
using PRIVARA.OrderController.Imaging;
using PRIVARA.LayoutManager.Model;
using System;

namespace PRIVARA.LayoutManager.Model
{
    // レイアウトのフレーム情報を保持するクラス
    class FrameData : BindableBase
    {
        private string framePath;
        // フレーム画像の更地パス
        public string FramePath
        {
            get { return framePath; }
            set { SetProperty(ref framePath, value); }
        }
        private bool isRotated; // フレームが回転しているかどうか
        // フレームが回転している場合はtrue
        // 普通のレイアウトを90度回転して半分にしたものの場合回転しなくてはならない場合がある
        public bool IsRotated
        {
            get { return isRotated; }
            set { SetProperty(ref isRotated, value); }
        }
        private double frameWidth; // フレームの横幅
        public double FrameWidth
        {
            get { return frameWidth; }
            set { SetProperty(ref frameWidth, value); }
        }
        private double frameHeight; // フレームの縦幅
        public double FrameHeight
        {
            get { return frameHeight; }
            set { SetProperty(ref frameHeight, value); }
        }
        /// <summary>
        /// Assigning a new collection notifies through SetProperty. Adding or removing photos is
        /// reported by the ObservableCollection itself, not by this property.
        /// </summary>
        private ObservableCollection<EditPhotoInfo> photoList; // フレームに表示されている写真リスト
        public ObservableCollection<EditPhotoInfo> PhotoList
        {
            get { return photoList; }
            set { SetProperty(ref photoList, value); }
        }
        private string frameComment; // フレームに印字する文字
        public string FrameComment
        {
            get { return frameComment; }
            set { SetProperty(ref frameComment, value); }
        }
        /// <summary>
        /// Nullable, so a frame can carry no date at all.
        /// </summary>
        private DateTime? frameDateTime; // フレームに印字する日時
        public DateTime? FrameDateTime
        {
            get { return frameDateTime; }
            set { SetProperty(ref frameDateTime, value); }
        }
        /// <summary>
        /// Stays null until a thumbnail is assigned.
        /// </summary>
        private ImageSource thumbnail = null; // フレームのサムネイル
        public ImageSource Thumbnail
        {
            get { return thumbnail; }
            set { SetProperty(ref thumbnail, value); }
        }
        /// <summary>
        /// This is a plain int with no range check, so zero or negative counts are stored as given.
        /// </summary>
        private int copies; // 枚数
        public int Copies
        {
            get { return copies; }
            set { SetProperty(ref copies, value); }
        }
        /// <summary>
        /// The element type comes from the FenriDex.Model namespace, not from this project's Model
        /// namespace.
        /// </summary>
        private ObservableCollection<FenriDex.Model.TextSetting> textList;
        public ObservableCollection<FenriDex.Model.TextSetting> TextList
        {
            get { return textList; }
            set { SetProperty(ref textList, value); }
        }
    }
}
