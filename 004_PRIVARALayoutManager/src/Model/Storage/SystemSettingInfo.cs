/*
 * Holds the application-wide settings as one bindable object stored inside the configuration. Most
 * properties are plain values that go through SetProperty and start from field defaults.
 * OrderOutputPath instead fills in a default folder when it is read while empty. The fonts are
 * kept in a serializable form, and RegistedFontList is a FontFamily view that is converted on
 * every read and write. The copy constructor copies each setting one by one into a new object.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Media;
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.Model.Storage
{
    public class SystemSettingInfo : BindableBase
    {
        /// <summary>
        /// 注文データ出力パス
        /// </summary>
        public string OrderOutputPath
        {
            get
            {
                // Returns the stored path; when the stored value is null or empty, it first stores
                // and then returns the common documents folder joined with a fixed subfolder.
                var tmp = string.Empty;

                if (string.IsNullOrEmpty(orderOutputPath))
                {
                    // Writes the field directly rather than through SetProperty, so the default is
                    // filled in by a getter; setting the property back to null or empty makes the
                    // next read restore the default.
                    orderOutputPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), @"SureLab Layout and ID\order");
                    tmp = orderOutputPath;
                }
                else
                {
                    tmp = orderOutputPath;
                }

                return tmp;
            }

            set { SetProperty(ref orderOutputPath, value); }
        }
        private string orderOutputPath;

        /// <summary>
        /// 注文データの出力日数
        /// </summary>
        public long OrderSaveDays
        {
            get { return orderSaveDays; }
            set { SetProperty(ref orderSaveDays, value); }
        }
        /// <summary>
        /// The defaults here and below (10, 5, 360 and 2) apply to objects from the default
        /// constructor; the copy constructor overwrites all of them with the source's values.
        /// </summary>
        private long orderSaveDays = 10;


        /// <summary>
        /// 管理画面を表示するかどうか
        /// </summary>
        public bool ShowAdminMenu
        {
            get { return showAdminMenu; }
            set { SetProperty(ref showAdminMenu, value); }
        }
        private bool showAdminMenu;

        /// <summary>
        /// 起動時スタート画面を表示するかどうか
        /// </summary>
        public bool HideStartPage
        {
            get { return hideStartPage; }
            set { SetProperty(ref hideStartPage, value); }
        }
        private bool hideStartPage;

        /// <summary>
        /// 契約に応じて操作可能な機能制限を行うかどうか
        /// </summary>
        public bool ShowContractPage
        {
            get { return showContractPage; }
            set { SetProperty(ref showContractPage, value); }
        }
        private bool showContractPage;

        /// <summary>
        /// ソフト終了時の確認メッセージを表示するかどうか
        /// </summary>
        public bool ShowExitConfirmation
        {
            get { return showExitConfirmation; }
            set { SetProperty(ref showExitConfirmation, value); }
        }
        private bool showExitConfirmation;


        /// <summary>
        /// 空き容量の警告を表示するきっかけとなる空き容量
        /// </summary>
        public long AvailableFreeSpaceWarning
        {
            get { return availableFreeSpaceWarning; }
            set { SetProperty(ref availableFreeSpaceWarning, value); }
        }
        private long availableFreeSpaceWarning = 5;

        /// <summary>
        /// タブ画面の画像並び替え方式
        /// </summary>
        public ImageSortMethodType ImageSortMethod
        {
            get { return imageSortMethod; }
            set { SetProperty(ref imageSortMethod, value); }
        }
        private ImageSortMethodType imageSortMethod;

        /// <summary>
        /// 出力画像の解像度
        /// </summary>
        public int OutputDpi
        {
            get { return outputDpi; }
            set { SetProperty(ref outputDpi, value); }
        }
        private int outputDpi = 360;

        /// <summary>
        /// システムにインストールされているフォント
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<FontFamily> RegistedFontList
        {
            // Builds a new collection from SerializeRegistedFontList on every read, so adding to
            // or removing from the returned collection changes nothing stored; to change the
            // fonts, assign a whole collection.
            get
            {
                return new ObservableCollection<FontFamily>(
                    SerializeRegistedFontList.Select(o => o.FontValue)
                );
            }
            set
            {
                // Converts each FontFamily to a SerializableFontFamily by its Source name; a null
                // value throws from Select, so assign an empty collection to clear the list.
                SerializeRegistedFontList = new ObservableCollection<SerializableFontFamily>(
                    value.Select(o => new SerializableFontFamily(o.Source))
                );
                // Raised by hand because this property has no backing field of its own for
                // SetProperty to compare and assign.
                OnPropertyChanged("RegistedFontList");
            }
        }
        
        /// <summary>
        /// シリアライズ用システムにインストールされているフォント
        /// </summary>
        public ObservableCollection<SerializableFontFamily> SerializeRegistedFontList
        {
            get { return serializeRegistedFontList; }
            set { SetProperty(ref serializeRegistedFontList, value); }
        }
        /// <summary>
        /// This is the form written to XML; RegistedFontList reads from and writes to it, so it
        /// must not be null when that property is read.
        /// </summary>
        private ObservableCollection<SerializableFontFamily> serializeRegistedFontList;

        /// <summary>
        /// 注文製品に対するコメント
        /// </summary>
        public string OrderComment
        {
            get { return orderComment; }
            set { SetProperty(ref orderComment, value); }
        }
        private string orderComment;

        /// <summary>
        /// スキン用のファイル
        /// </summary>
        public Skins Skin
        {
            get { return skin; }
            set { SetProperty(ref skin, value); }
        }
        private Skins skin;

        /// <summary>
        /// フルスクリーンモードを有効にするかどうか
        /// </summary>
        public bool IsFullScreenMode
        {
            get { return isFullScreenMode; }
            set { SetProperty(ref isFullScreenMode, value); }
        }
        private bool isFullScreenMode;

        /// <summary>
        /// 色補正をデフォルトでオンにするかどうか
        /// </summary>
        public bool IsAutoAttachImage
        {
            get { return isAutoAttachImage; }
            set { SetProperty(ref isAutoAttachImage, value); }
        }
        private bool isAutoAttachImage;

        /// <summary>
        /// 色補正の初期ステップ
        /// </summary>
        public int CorrectionStep
        {
            get { return correctionStep; }
            set { SetProperty(ref correctionStep, value); }
        }
        private int correctionStep = 2;

        public SystemSettingInfo()
        {
            // Created here so RegistedFontList can be read on a new object without hitting a null
            // list.
            SerializeRegistedFontList = new ObservableCollection<SerializableFontFamily>();
        }

        public SystemSettingInfo(SystemSettingInfo source)
        {
            // Reading source.OrderOutputPath fills in the default folder on the source when its
            // path is empty, so both objects end up with that path.
            this.OrderOutputPath = source.OrderOutputPath;
            this.OrderSaveDays = source.OrderSaveDays;
            this.ShowAdminMenu = source.ShowAdminMenu;
            this.HideStartPage = source.HideStartPage;
            this.ShowContractPage = source.ShowContractPage;
            this.ShowExitConfirmation = source.ShowExitConfirmation;
            this.AvailableFreeSpaceWarning = source.AvailableFreeSpaceWarning;
            this.ImageSortMethod = source.ImageSortMethod;
            this.OutputDpi = source.OutputDpi;
            // Copies into a new collection, so adding or removing fonts on the copy leaves the
            // source list alone, while the SerializableFontFamily items themselves are shared by
            // both.
            this.SerializeRegistedFontList = new ObservableCollection<SerializableFontFamily>(
                source.SerializeRegistedFontList
            );
            this.OrderComment = source.OrderComment;
            this.Skin = source.Skin;
            this.IsFullScreenMode = source.IsFullScreenMode;
            this.IsAutoAttachImage = source.IsAutoAttachImage;
            this.CorrectionStep = source.CorrectionStep;
        }
    }
}
