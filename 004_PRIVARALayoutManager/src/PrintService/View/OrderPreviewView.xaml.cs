/*
 * Code-behind for the order preview page: it only loads its XAML and holds no logic.
 */
using System.Windows.Controls;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// OrderPreviewView.xaml の相互作用ロジック
    /// </summary>
    public partial class OrderPreviewView : UserControl
    {
        public OrderPreviewView()
        {
            InitializeComponent();
        }
    }
}
