using System.Windows;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model.Storage;
using PRIVARA.LayoutManager.Properties;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    /// <summary>
    /// メインウィンドウ用ViewModel
    /// </summary>
    internal class MainWindowViewModel : BindableBase
    {
        PageViewModelBase currentPage;
        /// <summary>
        /// 表示中のページ
        /// </summary>
        public PageViewModelBase CurrentPage
        {
            get { return currentPage; }
            set
            {
                // The page reaches this view model through Parent, so it is set before the page
                // is shown.
                if (value != null)
                {
                    value.Parent = this;
                }
                // Read on every page change, so a change made in setup applies without a restart.
                ShowAdminMenu = new XmlStorageAdapter().GetSystemSettings().ShowAdminMenu;
                SetProperty(ref currentPage, value);
            }
        }

        /// <summary>
        /// フルスクリーンで表示するかどうか
        /// </summary>
        public bool IsFullScreenMode { get; private set; }

        /// <summary>
        /// 管理メニューのボタンを表示するかどうか
        /// </summary>
        public bool ShowAdminMenu
        {
            get { return showAdminMenu; }
            set { SetProperty(ref showAdminMenu, value); }
        }
        private bool showAdminMenu;

        public MainWindowViewModel()
        {
            // Full screen is read once, at start.
            var systemSetting = new XmlStorageAdapter().GetSystemSettings();
            IsFullScreenMode = systemSetting.IsFullScreenMode;

            NavigateToHome();
        }

        /// <summary>
        /// トップ画面へ遷移する
        /// </summary>
        public void NavigateToHome()
        {
            var systemSetting = new XmlStorageAdapter().GetSystemSettings();

            // With HideStartPage on, home is the media selection page.
            if (systemSetting.HideStartPage)
            {
                CurrentPage = new SelectMediaViewModel(null);
            }
            else
            {
                CurrentPage = new StartPageViewModel();
            }
        }

        /// <summary>
        /// メディア選択画面へ遷移する
        /// </summary>
        /// <param name="useConfirm">注文を中止する前に確認するかどうか</param>
        public void NavigateToSelectMedia(bool useConfirm)
        {
            if (useConfirm)
            {
                var result = MessageBox.Show(Resources.Str_Msg_StopService, Resources.Str_Msg_Confirm, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result != MessageBoxResult.OK)
                {
                    return;
                }
            }

            // Only the print pages hold an order. Its working folder is removed; an order already
            // written is kept (LMDpofWriter.Remove refuses it).
            var page = CurrentPage as PrintServiceViewModelBase;
            if (page != null)
            {
                page.ClearWorkingDporWriter();
            }

            CurrentPage = new SelectMediaViewModel(null);
        }

        /// <summary>
        /// アプリケーションを終了する
        /// </summary>
        /// <param name="useConfirm">終了前に確認するかどうか</param>
        public void Exit(bool useConfirm)
        {
            if (useConfirm)
            {
                var result = MessageBox.Show(Resources.Str_Msg_AppClose, Resources.Str_Msg_Confirm, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result != MessageBoxResult.OK)
                {
                    return;
                }
            }

            App.Current.Shutdown();
        }
    }
}
