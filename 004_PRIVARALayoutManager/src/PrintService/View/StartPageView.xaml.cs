/*
 * Code-behind for the start page: it only loads its XAML and holds no logic.
 */
using System.Windows.Controls;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// StartPageView.xaml の相互作用ロジック
    /// </summary>
    public partial class StartPageView : UserControl
    {
        public StartPageView()
        {
            InitializeComponent();
        }
    }
}
