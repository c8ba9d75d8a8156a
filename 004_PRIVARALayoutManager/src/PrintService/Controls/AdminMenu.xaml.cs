using System.Windows;
using System.Windows.Controls;
using PRIVARA.LayoutManager.SetupService.View;

namespace PRIVARA.LayoutManager.PrintService.Controls
{
    /// <summary>
    /// AdminMenu.xaml 的交互逻辑
    /// </summary>
    public partial class AdminMenu : Window
    {
        public AdminMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shutdown current program.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShutdown_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Go to setup page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetup_Click(object sender, RoutedEventArgs e)
        {
            SetupWindow setupWindow = new SetupWindow();
            // Takes the menu's owner, since the menu closes next and cannot own it.
            setupWindow.Owner = Owner;
            // Closed first, because ShowDialog blocks until the setup window closes and the menu
            // would otherwise stay open meanwhile.
            Close();
            setupWindow.ShowDialog();
        }
    }
}
