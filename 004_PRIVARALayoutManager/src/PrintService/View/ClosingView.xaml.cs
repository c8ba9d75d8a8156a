/*
 * Code-behind for the closing page. It starts rendering through the view model's
 * StartRenderCommand as soon as it is loaded, and its cancel button stops the rendering through
 * CancelRender.
 */
using System.Windows;
using System.Windows.Controls;
using PRIVARA.LayoutManager.PrintService.ViewModel;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// ClosingView.xaml の相互作用ロジック
    /// </summary>
    public partial class ClosingView : UserControl
    {
        public ClosingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示されたらレンダリングを開始する
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The DataContext must be a ClosingViewModel, or the cast throws before rendering
            // starts.
            var viewModel = (ClosingViewModel)this.DataContext;
            viewModel.StartRenderCommand.Execute(null);
        }

        /// <summary>
        /// レンダリングを中断する
        /// </summary>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            var viewModel = (ClosingViewModel)this.DataContext;
            viewModel.CancelRender();
        }
    }
}
