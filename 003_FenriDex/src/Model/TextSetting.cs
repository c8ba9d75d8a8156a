/*
 * Holds one text item's content, color, style flags, alignment, font name and a translate, scale
 * and rotate transform, built either fresh with an identity transform or as a copy of another
 * setting.
 */
using System.Windows;
using System.Windows.Media;

namespace FenriDex.Model
{
    public class TextSetting
    {
        public string Text { get; set; }
        public Color Color { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsUnderLine { get; set; }
        public TextAlignment Alignment { get; set; }
        public string FontFamilyName { get; set; }
        public Point Translate { get; set; }
        public double Scale { get; set; }
        public double Rotate { get; set; }

        /// <summary>
        /// Only the transform is initialized, so Text and FontFamilyName start null and the style
        /// flags start false.
        /// </summary>
        public TextSetting()
        {
            Reset();
        }

        /// <summary>
        /// Copies all ten properties one by one and does not call Reset, so the source's transform
        /// is kept.
        /// </summary>
        public TextSetting(TextSetting source)
        {
            Text = source.Text;
            Color = source.Color;
            IsBold = source.IsBold;
            IsItalic = source.IsItalic;
            IsUnderLine = source.IsUnderLine;
            Alignment = source.Alignment;
            FontFamilyName = source.FontFamilyName;
            Translate = source.Translate;
            Scale = source.Scale;
            Rotate = source.Rotate;
        }

        /// <summary>
        /// Restores the identity transform (no offset, scale 1, no rotation) and leaves the text
        /// and style untouched.
        /// </summary>
        public void Reset()
        {
            Translate = new Point(0, 0);
            Scale = 1.0;
            Rotate = 0.0;
        }
    }
}
