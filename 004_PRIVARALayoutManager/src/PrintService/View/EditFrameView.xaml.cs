using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PRIVARA.LayoutManager.PrintService.ViewModel;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// EditFrameView.xaml の相互作用ロジック
    /// </summary>
    public partial class EditFrameView : UserControl
    {
        /// <summary>
        /// Kept from Loaded, as the DataContext may already be gone when Unloaded comes.
        /// </summary>
        private EditFrameViewModel viewModel;

        public EditFrameView()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The lists' selections and the views' SelectedItems follow each other from here on.
            this.viewModel = (EditFrameViewModel)this.DataContext;
            this.viewModel.PhotoListView.AddControl(this.lstPhoto);
            this.viewModel.RegistedFrameView.AddControl(this.lstRegistedFrame);
            this.viewModel.PropertyChanged += this.OnViewModelPropertyChanged;
            this.ShowLayout();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.viewModel.PhotoListView.RemoveControl(this.lstPhoto);
            this.viewModel.RegistedFrameView.RemoveControl(this.lstRegistedFrame);
            this.viewModel.PropertyChanged -= this.OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each chosen frame comes with a new DetailVM and its own layout.
            if (e.PropertyName == "DetailVM")
            {
                this.ShowLayout();
            }
        }

        /// <summary>
        /// 編集中のフレームを表示する
        /// </summary>
        private void ShowLayout()
        {
            // The layout is a Page, which WPF shows only in a Frame or a Window. A Frame takes it
            // by navigation: its Content would not stay bound, as navigating sets it.
            if (this.viewModel.DetailVM != null)
            {
                this.frmLayout.Navigate(this.viewModel.DetailVM.CurrentLayout.OriginalLayout);
            }
        }
    }
}
