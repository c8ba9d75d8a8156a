/*
 * Code-behind for the layout editing page: it only loads its XAML and holds no logic.
 */
using System.Windows.Controls;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// EditLayoutView.xaml の相互作用ロジック
    /// </summary>
    public partial class EditLayoutView : UserControl
    {
        public EditLayoutView()
        {
            InitializeComponent();
        }
    }
}
