/*
 * Code-behind for a user control whose constructor only loads the control's XAML-defined layout
 * through InitializeComponent; it holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIVARA.LayoutManager.SetupService.Controls
{
    /// <summary>
    /// PaperSettingCtrl.xaml の相互作用ロジック
    /// </summary>
    public partial class PaperSettingCtrl : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PaperSettingCtrl()
        {
            InitializeComponent();
        }
    }
}
