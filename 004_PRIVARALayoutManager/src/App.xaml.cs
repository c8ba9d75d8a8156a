using System.Windows;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.PrintService.View;

namespace PRIVARA.LayoutManager
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The skin goes into the application's resources before the first window is made,
            // so the window finds its brushes when it loads.
            AppUtility.ChangeSkin(this);

            var window = new MainWindow();
            this.MainWindow = window;
            window.Show();
        }
    }
}
