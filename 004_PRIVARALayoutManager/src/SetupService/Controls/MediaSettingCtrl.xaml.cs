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
    }
}
