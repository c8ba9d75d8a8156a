using System;
using System.ComponentModel;
using System.Windows;
using PRIVARA.LayoutManager.SetupService.ViewModel;

namespace PRIVARA.LayoutManager.SetupService.View
{
    /// <summary>
    /// SetupWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SetupWindow : Window
    {
        private SetupViewModel viewModel;

        public SetupWindow()
        {
            InitializeComponent();

            this.viewModel = new SetupViewModel();
            this.DataContext = this.viewModel;
        }

        /// <summary>
        /// The view model may cancel the close (it asks whether to save the changes).
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            this.viewModel.ClosingCommand.Execute(e);
        }

        private void OnClosed(object sender, EventArgs e)
        {
            this.viewModel.ClosedCommand.Execute(null);
        }
    }
}
