/*
 * Code-behind for the media selection page. Its folder button opens a folder browser and hands a
 * picked folder to the view model, then runs SelectStandardMediaCommand with "Folder".
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using PRIVARA.LayoutManager.PrintService.ViewModel;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// SelectMediaView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectMediaView : UserControl
    {
        public SelectMediaView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// フォルダを選択して読み込む
        /// </summary>
        private void OnFolder(object sender, RoutedEventArgs e)
        {
            var viewModel = (SelectMediaViewModel)this.DataContext;
            // The browser opens where the customer last picked; a cancel changes nothing.
            var dialog = new OpenFolderDialog()
            {
                InitialDirectory = viewModel.InitialDirectory,
            };
            // Window.GetWindow makes the page's window the owner, and only true counts as a pick.
            if (dialog.ShowDialog(Window.GetWindow(this)) == true)
            {
                // The folder is set before the command runs, so it is in place when the command
                // executes.
                viewModel.SelectedDirectory = dialog.FolderName;
                viewModel.SelectStandardMediaCommand.Execute("Folder");
            }
        }
    }
}
