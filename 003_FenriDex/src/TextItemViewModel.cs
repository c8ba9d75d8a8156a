/*
 * Wraps a TextSetting model as a text item on the layout, exposing its text and font settings as
 * WPF values and combining its rotation, scale and translation into one Transform. Each
 * transformation override calls the base version, changes the model, then rebuilds Transform
 * through UpdateTransform, so the model holds the state and Transform is derived from it.
 * ValidateTransform clamps the offset to a canvas size supplied by the caller. Selecting the item
 * turns on an orange highlight through Color, driven by the item's own PropertyChanged
 * notifications.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using FenriDex.Model;

#pragma warning disable 1591

namespace FenriDex
{
    public class TextItemViewModel : LayoutItemViewModel
    {
        /// <summary>Model</summary>
        public TextSetting Model { get; private set; }



        public string Text
        {
            get
            {
                // Reads and writes go straight to the model; the setter notifies even when the
                // text is unchanged.
                return Model.Text;
            }
            set
            {
                Model.Text = value;
                OnPropertyChanged();
            }
        }

        private Brush textBrush;
        public Brush TextBrush
        {
            get
            {
                // Built from Model.Color on first read and reused for the life of this item.
                return this.textBrush ?? (this.textBrush = new SolidColorBrush(Model.Color));
            }
        }

        /// <summary>
        /// These are recomputed from the model on each read; a null Decoration means no underline,
        /// and FontFamily is a new object each time.
        /// </summary>
        public TextAlignment Alignment { get { return Model.Alignment; } }
        public FontWeight FontWeight { get { return Model.IsBold ? FontWeights.Bold : FontWeights.Normal; } }
        public FontStyle FontStyle { get { return Model.IsItalic ? FontStyles.Italic : FontStyles.Normal; } }
        public FontFamily FontFamily { get { return new FontFamily(Model.FontFamilyName); } }
        public TextDecorationCollection Decoration { get { return Model.IsUnderLine ? TextDecorations.Underline : null; } }

        public Brush Color
        {
            get { return this.color;}
            set { this.SetProperty(ref this.color, value); }
        }
        private Brush color;

        public double MaxScale
        {
            get { return this.maxScale; }
            set { this.SetProperty(ref this.maxScale, value); }
        }
        private double maxScale;

        public double MinScale
        {
            get { return this.minScale; }
            set { this.SetProperty(ref this.minScale, value); }
        }
        private double minScale;
        
        public Transform Transform
        {
            get { return this.transform;}
            set
            {
                this.SetProperty(ref this.transform, value);
            }
        }
        private Transform transform = Transform.Identity;

        #region Construction

        public TextItemViewModel( TextSetting model)
        {
            this.Model = model;

            this.PropertyChanged += TextItemViewModel_PropertyChanged;

            // Scale clamps the model's scale between these bounds, so by default only the lower
            // limit of 0.05 takes effect.
            this.MinScale = 0.05;
            this.MaxScale = Double.PositiveInfinity;

            // Builds Transform from the model at once, so a setting loaded with rotation, scale or
            // offset shows them before any edit.
            this.UpdateTransform();
        }

        void TextItemViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                if (this.IsSelected)
                {
                    this.Color = new SolidColorBrush(Colors.Orange);
                }
                else
                {
                    this.Color = null;
                }
            }
        }
        #endregion Construction

        #region Transformation

        /// <summary>
        /// TransformGroup applies its children in order: rotate and scale about the origin first,
        /// then translate, so the offset is not scaled; with scale 2 and translate (10, 0), the
        /// item moves 10 units, not 20.
        /// </summary>
        private void UpdateTransform()
        {
            var trans = new TransformGroup();
            trans.Children.Add(new RotateTransform(Model.Rotate));
            trans.Children.Add(new ScaleTransform(Model.Scale, Model.Scale));
            trans.Children.Add(new TranslateTransform(Model.Translate.X, Model.Translate.Y));
            this.Transform = trans;
        }

        public override void Translate(double x, double y)
        {
            base.Translate(x, y);

            Model.Translate = new Point(Model.Translate.X + x, Model.Translate.Y + y);

            this.UpdateTransform();
        }
        public override void Scale(double scale)
        {
            base.Scale(scale);

            // scale is a step added to the current value, not a factor: from 0.1, a step of -0.2
            // gives -0.1, which is clamped up to 0.05.
            double num = Model.Scale + scale;

            num = Math.Max( num, MinScale);
            num = Math.Min( num, MaxScale);

            Model.Scale = num;

            this.UpdateTransform();
        }
        public override void RotateAngle(double angle)
        {
            base.RotateAngle(angle);

            // The angle accumulates in degrees without wrapping, so it can pass 360; Rotate's
            // snapping handles any value.
            Model.Rotate += angle;

            this.UpdateTransform();
        }
        public override void Rotate(int rot)
        {
            base.Rotate(rot);

            // Snaps to the next multiple of 90 in the direction of rot. remain is taken as 0 to 90
            // for negative angles too. From 100, remain is 10, so a negative rot gives 90 and a
            // positive one gives 180. From -100, remain is 80, giving -180 or -90. When rot is 0
            // and the angle is off the grid, nothing changes.
            var remain = (Model.Rotate % 90 + 90) % 90;
            if (remain == 0.0)
            {
                // On the grid, rot is added as it stands, so 90 from 180 gives 270; off the grid,
                // only rot's sign counts.
                Model.Rotate += rot;
            }
            else
            {
                if (rot < 0)
                {
                    Model.Rotate -= remain;
                }
                else if (rot > 0)
                {
                    Model.Rotate += 90.0-remain;
                }
            }
            this.UpdateTransform();
        }

        public override void Reset()
        {
            base.Reset();

            Model.Reset();

            this.UpdateTransform();
        }
        /// <summary>
        /// Clamps the offset to within half the canvas size on either side of zero: on a canvas 200
        /// wide, X 130 becomes 100 and X -130 becomes -100.
        /// </summary>
        public void ValidateTransform(double canvasWidth, double canvasHeight)
        {
            var tr = Model.Translate;
            if (tr.X < -canvasWidth / 2)
            {
                tr.X = -canvasWidth / 2;
            }
            else if (canvasWidth / 2 < tr.X)
            {
                tr.X = canvasWidth / 2;
            }

            if (tr.Y < -canvasHeight / 2)
            {
                tr.Y = -canvasHeight / 2;
            }
            else if (canvasHeight / 2 < tr.Y)
            {
                tr.Y = canvasHeight / 2;
            }

            // Point is a struct, so tr is a copy, and the clamped values reach the model only
            // through this assignment.
            Model.Translate = tr;
            this.UpdateTransform();
        }
        #endregion Transformation
    }
}
