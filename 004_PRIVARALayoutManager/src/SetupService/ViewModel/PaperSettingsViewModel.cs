/*
 * Bindable view models for print paper settings. PaperSettingsViewModel exposes a replaceable
 * collection of PaperItemViewModel entries, and each entry carries a name, a width, a height and
 * an enabled flag. All properties store values through BindableBase.SetProperty. Neither class
 * loads, validates or saves anything, so width and height take any double, and the list stays null
 * until it is assigned.
 */
using BaseLibrary.Common;
using System.Collections.ObjectModel;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    /// <summary>
    /// 印刷用紙のViewModel
    /// </summary>
    class PaperSettingsViewModel : BindableBase
    {
        /// <summary>
        /// 印刷用紙リストを取得もしくは設定します。
        /// </summary>
        ObservableCollection<PaperItemViewModel> paperList;
        /// <summary>
        /// 印刷用紙リストを取得もしくは設定します。
        /// </summary>
        public ObservableCollection<PaperItemViewModel> PaperList
        {
            get { return paperList; }
            // Replacing the whole collection goes through SetProperty; adding or removing items is
            // reported by the ObservableCollection itself.
            set { SetProperty(ref paperList, value); }
        }

        public PaperSettingsViewModel()
        {
        }
    }

    /// <summary>
    /// 印刷用紙ビューモデルです。
    /// </summary>
    class PaperItemViewModel : BindableBase
    {
        /// <summary>
        /// 印刷用紙リスト名を取得もしくは設定します。
        /// </summary>
        string paperName;
        /// <summary>
        /// 印刷用紙リスト名を取得もしくは設定します。
        /// </summary>
        public string PaperName
        {
            get { return paperName; }
            set { SetProperty(ref paperName, value); }
        }

        /// <summary>
        /// 印刷用紙の幅を取得もしくは設定します。
        /// </summary>
        double paperWidth;
        /// <summary>
        /// 印刷用紙の幅を取得もしくは設定します。
        /// </summary>
        public double PaperWidth
        {
            get { return paperWidth; }
            // No unit or range is enforced here; zero or negative values are stored as given, and
            // the same holds for PaperHeight.
            set { SetProperty(ref paperWidth, value); }
        }

        /// <summary>
        /// 印刷用紙の長さを取得もしくは設定します。
        /// </summary>
        double paperHeight;
        /// <summary>
        /// 印刷用紙の長さを取得もしくは設定します。
        /// </summary>
        public double PaperHeight
        {
            get { return paperHeight; }
            set { SetProperty(ref paperHeight, value); }
        }

        /// <summary>
        /// 印刷用紙が有効かどうかを返します。
        /// </summary>
        bool isEnabled;
        /// <summary>
        /// 印刷用紙が有効かどうかを取得もしくは設定します。
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetProperty(ref isEnabled, value); }
        }

        public PaperItemViewModel()
        {
        }
    }
}
