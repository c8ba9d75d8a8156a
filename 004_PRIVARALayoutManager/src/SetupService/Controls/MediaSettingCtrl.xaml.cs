using System;
using System.Windows;
using System.Windows.Controls;
using PRIVARA.LayoutManager.Model.Storage;
using PRIVARA.OrderController.Logging;
using Microsoft.Win32;

namespace PRIVARA.LayoutManager.SetupService.Controls
{
    /// <summary>
    /// MediaSettingCtrl.xaml の相互作用ロジック
    /// </summary>
    public partial class MediaSettingCtrl : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MediaSettingCtrl()
        {
            // Builds the icon image and browse button from the XAML. The named fields stay null
            // until this runs.
            InitializeComponent();
        }

        /// <summary>
        /// アイコン画像を選択する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBrowseIcon(object sender, RoutedEventArgs e)
        {
            // The control shows the medium that is its data context.
            MediaInfo media = this.DataContext as MediaInfo;
            if (media == null)
            {
                return;
            }

            var dlg = new OpenFileDialog();
            dlg.Filter = "Image file(*.png;*.bmp;*.jpg;*.gif)|*.png;*.bmp;*.jpg;*.jpeg;*.gif";
            if (dlg.ShowDialog() ?? false)
            {
                media.IconSource = new Uri(dlg.FileName);
            }
        }
    }
}
