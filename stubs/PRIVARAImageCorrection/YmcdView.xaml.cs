// Stand-in for the colour-balance view of the maker's image-correction library, which can't be had.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIVARA.OrderController.Imaging
{
    /// <summary>
    /// Shows the Y, M, C, D values and the print count of the ImageSourceController in its DataContext,
    /// and marks the Selected one while Selectable is true.
    /// </summary>
    public partial class YmcdView : UserControl
    {
        /// <summary>
        /// Y, M, C and D name the int properties of CorrectionParamYmcd; Ln is the print count.
        /// </summary>
        public enum YmcdCountIndex
        {
            Y,
            M,
            C,
            D,
            Ln,
        }

        public YmcdView()
        {
            InitializeComponent();
        }

        private bool selectable;
        public bool Selectable
        {
            get { return this.selectable; }
            set
            {
                this.selectable = value;
                this.UpdateMark();
            }
        }

        private YmcdCountIndex selected;
        public YmcdCountIndex Selected
        {
            get { return this.selected; }
            set
            {
                this.selected = value;
                this.UpdateMark();
            }
        }

        private void UpdateMark()
        {
            var values = new[] { this.txtY, this.txtM, this.txtC, this.txtD, this.txtLn };
            for (int i = 0; i < values.Length; i++)
            {
                var isMarked = this.selectable && (int)this.selected == i;
                values[i].Background = isMarked ? SystemColors.HighlightBrush : Brushes.Transparent;
                values[i].Foreground = isMarked ? SystemColors.HighlightTextBrush : SystemColors.ControlTextBrush;
            }
        }
    }
}
