using System;
using System.ComponentModel;
using System.Windows;
using Microsoft.Win32;
using PRIVARA.LayoutManager.SetupService.Controls;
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

        /// <summary>
        /// The list shows the view while its tab is shown; from then on the list's selection and
        /// the view's SelectedItems follow each other.
        /// </summary>
        private void OnFrameListLoaded(object sender, RoutedEventArgs e)
        {
            this.viewModel.FrameSettingsVM.FrameListView.AddControl(this.lstFrames);
        }

        private void OnFrameListUnloaded(object sender, RoutedEventArgs e)
        {
            // The pages are dropped once the window has closed.
            if (this.viewModel.FrameSettingsVM != null)
            {
                this.viewModel.FrameSettingsVM.FrameListView.RemoveControl(this.lstFrames);
            }
        }

        private void OnLayoutListLoaded(object sender, RoutedEventArgs e)
        {
            this.viewModel.LayoutSettingsVM.LayoutView.AddControl(this.lstLayouts);
        }

        private void OnLayoutListUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.viewModel.LayoutSettingsVM != null)
            {
                this.viewModel.LayoutSettingsVM.LayoutView.RemoveControl(this.lstLayouts);
            }
        }

        /// <summary>
        /// 枠ファイルを選んで追加する
        /// </summary>
        private void OnAddFrame(object sender, RoutedEventArgs e)
        {
            var command = this.viewModel.FrameSettingsVM.AddFrameCommand;
            var dialog = new OpenFileDialog();
            dialog.Filter = "Frame file(*.png;*.maml;*.zaml)|*.png;*.maml;*.zaml";

            // The command allows at most 300 frames.
            if (dialog.ShowDialog(this) == true && command.CanExecute(dialog.FileName))
            {
                command.Execute(dialog.FileName);
            }
        }

        /// <summary>
        /// メディアの読み込み先フォルダを選ぶ
        /// </summary>
        private void OnBrowseMediaPath(object sender, RoutedEventArgs e)
        {
            var media = this.viewModel.MediaSettingsVM.SelectedMedia;
            // The list may have no selected medium.
            if (media == null)
            {
                return;
            }

            var dialog = new OpenFolderDialog();
            dialog.InitialDirectory = media.Path;
            if (dialog.ShowDialog(this) == true)
            {
                media.Path = dialog.FolderName;
            }
        }

        /// <summary>
        /// 編集結果の出力先フォルダを選ぶ
        /// </summary>
        private void OnBrowseOrderOutputPath(object sender, RoutedEventArgs e)
        {
            var settings = this.viewModel.SystemSettingsVM;
            var dialog = new OpenFolderDialog();
            dialog.InitialDirectory = settings.OrderOutputPath;
            if (dialog.ShowDialog(this) == true)
            {
                settings.SetOrderOutputPathCommand.Execute(dialog.FolderName);
            }
        }

        /// <summary>
        /// フォントを登録する
        /// </summary>
        private void OnRegistFont(object sender, RoutedEventArgs e)
        {
            var settings = this.viewModel.SystemSettingsVM;
            var window = new RegistFontWindow();
            window.Owner = this;
            // The window starts from the registered fonts; only OK replaces them.
            window.SelectedFontList = settings.GetFontList();
            if (window.ShowDialog() == true)
            {
                settings.RegistFont(window.SelectedFontList);
            }
        }

        /// <summary>
        /// プリセットを登録する
        /// </summary>
        private void OnRegistPreset(object sender, RoutedEventArgs e)
        {
            var settings = this.viewModel.SystemSettingsVM;
            // The window asks for the preset file itself, and closes with false when none is read.
            var window = new RegistPresetWindow();
            window.Owner = this;
            if (window.ShowDialog() == true)
            {
                settings.RegistPresetInfo(window.SelectedPresetList, window.CorrectionStep);
            }
        }
    }
}
