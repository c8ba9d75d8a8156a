// Stand-in for the enlarged-view window of the maker's window library (PRIVARA.Controls), which can't
// be had.
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PRIVARA.Controls
{
    /// <summary>
    /// Shows Image turned by Rotate degrees, as large as the window allows. A click closes it.
    /// </summary>
    public partial class LightBoxWindow : Window
    {
        public LightBoxWindow()
        {
            InitializeComponent();
        }

        public ImageSource Image
        {
            get { return this.imgView.Source; }
            set { this.imgView.Source = value; }
        }

        private int rotate;
        public int Rotate
        {
            get { return this.rotate; }
            set
            {
                this.rotate = value;
                this.imgView.LayoutTransform = new RotateTransform(value);
            }
        }

        void OnClick(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
