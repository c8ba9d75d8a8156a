/*
 * Dialog for entering a category name: the window binds to itself, starts with a default name from
 * resources, and its button closes it as accepted.
 */
using PRIVARA.LayoutManager.Properties;
using System.Windows;
using System.Windows.Controls;
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.SetupService.Controls 
{
    /// <summary>
    /// CreateNewCategoryWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CreateNewCategoryWindow : Window 
    {
        /// <summary>
        /// CategoryName の DependencyPropety を表します。
        /// </summary>
        public static readonly DependencyProperty CategoryNameProperty = DependencyProperty.Register("CategoryName", typeof(string), typeof(CreateNewCategoryWindow), new PropertyMetadata(string.Empty));

        /// <summary>
        /// CreateNewCategoryWindow の新しいインスタンスを生成します。
        /// </summary>
        public CreateNewCategoryWindow()
        {
            InitializeComponent();
            // The window is its own DataContext, so its XAML binds straight to CategoryName.
            DataContext = this;
            CategoryName = Properties.Resources.Str_Env_UnknownCategory;
        }

        /// <summary>
        /// カテゴリの名前を設定、または取得します。
        /// </summary>
        public string CategoryName
        {
            get { return (string)GetValue(CategoryNameProperty); }
            set { SetValue(CategoryNameProperty, value); }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, which then returns
            // true.
            DialogResult = true;
        }
    }
}
