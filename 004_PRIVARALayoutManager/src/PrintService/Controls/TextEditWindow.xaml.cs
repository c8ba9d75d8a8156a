using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIVARA.LayoutManager.PrintService.Controls
{
    /// <summary>
    /// The text edit window. The properties read and write the controls directly, so values set
    /// before ShowDialog are shown, and the edited values are read after it. IsCommited tells
    /// whether OK was pressed.
    /// </summary>
    public partial class TextEditWindow : Window
    {
        /// <summary>
        /// The font given by the caller, kept when no font of the list is chosen (for example
        /// when the list is empty or does not hold it).
        /// </summary>
        private FontFamily selectedFont = SystemFonts.MessageFontFamily;

        public TextEditWindow()
        {
            InitializeComponent();

            this.cmbAlignment.ItemsSource = Enum.GetValues(typeof(TextAlignment));
            this.cmbAlignment.SelectedItem = TextAlignment.Left;
        }

        /// <summary>
        /// OKで確定したかどうか
        /// </summary>
        public bool IsCommited { get; private set; }

        /// <summary>
        /// 選択可能なフォントリスト
        /// </summary>
        public ObservableCollection<FontFamily> FontList
        {
            get { return (ObservableCollection<FontFamily>)this.cmbFont.ItemsSource; }
            set { this.cmbFont.ItemsSource = value; }
        }

        /// <summary>
        /// 文字列
        /// </summary>
        public string TextStrings
        {
            get { return this.txtText.Text; }
            set { this.txtText.Text = value; }
        }

        /// <summary>
        /// 太字
        /// </summary>
        public bool IsBold
        {
            get { return this.chkBold.IsChecked == true; }
            set { this.chkBold.IsChecked = value; }
        }

        /// <summary>
        /// 斜体
        /// </summary>
        public bool IsItalic
        {
            get { return this.chkItalic.IsChecked == true; }
            set { this.chkItalic.IsChecked = value; }
        }

        /// <summary>
        /// 下線
        /// </summary>
        public bool IsUnderLine
        {
            get { return this.chkUnderLine.IsChecked == true; }
            set { this.chkUnderLine.IsChecked = value; }
        }

        /// <summary>
        /// 文字揃え
        /// </summary>
        public TextAlignment Alignment
        {
            get { return (TextAlignment)this.cmbAlignment.SelectedItem; }
            set { this.cmbAlignment.SelectedItem = value; }
        }

        /// <summary>
        /// フォント
        /// </summary>
        public FontFamily SelectedFont
        {
            get { return (this.cmbFont.SelectedItem as FontFamily) ?? this.selectedFont; }
            set
            {
                // Set it after FontList, so that the list shows it selected.
                this.selectedFont = value;
                this.cmbFont.SelectedItem = value;
            }
        }

        /// <summary>
        /// 文字色を取得します。
        /// </summary>
        public Color GetColor()
        {
            return Color.FromRgb((byte)this.sldRed.Value, (byte)this.sldGreen.Value, (byte)this.sldBlue.Value);
        }

        /// <summary>
        /// 文字色を設定します。
        /// </summary>
        public void SetColor(Color color)
        {
            this.sldRed.Value = color.R;
            this.sldGreen.Value = color.G;
            this.sldBlue.Value = color.B;
        }

        private void OnColorChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.rectColor.Fill = new SolidColorBrush(GetColor());
        }

        private void OnCommit(object sender, RoutedEventArgs e)
        {
            this.IsCommited = true;
            // Setting DialogResult closes the window.
            this.DialogResult = true;
        }
    }
}
