/*
 * Code-behind for a settings control whose add-category handler opens a modal naming dialog and
 * passes a confirmed name to the FrameItemDetailViewModel bound as DataContext.
 */
using System.Windows;
using System.Windows.Controls;

using PRIVARA.LayoutManager.SetupService.ViewModel;

namespace PRIVARA.LayoutManager.SetupService.Controls
{
    /// <summary>
    /// FrameSettingCtrl.xaml の相互作用ロジック
    /// </summary>
    public partial class FrameSettingCtrl : UserControl
    {
        public FrameSettingCtrl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// カテゴリーを追加するウィンドウを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOpenCreateCategory(object sender, RoutedEventArgs e)
        {
            //データコンテキストが FrameItemDetailViewModel 以外はエラー
            FrameItemDetailViewModel viewModel = this.DataContext as FrameItemDetailViewModel;
            // Any other DataContext, including null, leaves no view model to receive the name, so
            // the handler does nothing.
            if (viewModel == null)
            {
                return;
            }

            //カテゴリーを追加するウィンドウを開く
            CreateNewCategoryWindow window = new CreateNewCategoryWindow();
            // Owning the dialog keeps it above the hosting window.
            window.Owner = Window.GetWindow(this);

            // ShowDialog returns a nullable bool, so only an explicit true adds the category.
            if (window.ShowDialog() == true)
            {
                //カテゴリーを追加する
                viewModel.AddCategory(window.CategoryName);
            }

        }
    }
}
