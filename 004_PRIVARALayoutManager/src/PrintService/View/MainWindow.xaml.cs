using System.ComponentModel;
using System.Windows;
using PRIVARA.LayoutManager.PrintService.Controls;
using PRIVARA.LayoutManager.PrintService.ViewModel;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        private MainWindowViewModel viewModel;

        public MainWindow()
        {
            InitializeComponent();

            // The view model shows the start page (or the media page) as it is made.
            this.viewModel = new MainWindowViewModel();
            this.DataContext = this.viewModel;

            if (this.viewModel.IsFullScreenMode)
            {
                this.WindowStyle = WindowStyle.None;
                this.ResizeMode = ResizeMode.NoResize;
                this.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// The current page decides whether the window closes (it may cancel and navigate).
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            this.viewModel.CurrentPage.OnClosing(e);
        }

        /// <summary>
        /// 管理メニューを開く
        /// </summary>
        private void OnAdminMenu(object sender, RoutedEventArgs e)
        {
            var menu = new AdminMenu()
            {
                Owner = this,
            };
            menu.ShowDialog();
        }
    }
}
