using System.Windows;
using System.Windows.Controls;
using PRIVARA.LayoutManager.PrintService.ViewModel;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// SelectPhotoView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectPhotoView : UserControl
    {
        /// <summary>
        /// Kept from Loaded, as the DataContext may already be gone when Unloaded comes.
        /// </summary>
        private SelectPhotoViewModel viewModel;

        public SelectPhotoView()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The list's selection and PhotoView.SelectedItems follow each other from here on.
            this.viewModel = (SelectPhotoViewModel)this.DataContext;
            this.viewModel.PhotoView.AddControl(this.lstPhoto);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.viewModel.PhotoView.RemoveControl(this.lstPhoto);
        }
    }
}
