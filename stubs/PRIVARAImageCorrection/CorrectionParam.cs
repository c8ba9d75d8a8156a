// Stand-in for the correction parameters of the maker's image-correction library, which can't be had.
// The values are only stored and notified: no correction is applied to the photo. They travel with the
// photo into the saved frame data. Public setters and parameterless constructors keep the classes
// XML-serializable.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PRIVARA.OrderController.Imaging
{
    /// <summary>
    /// Colour modes of the automatic correction; None switches the mode off.
    /// </summary>
    public enum ApfColor
    {
        None,
        Color,
        Mono,
        Sepia1,
        Sepia2,
        Coolmono,
        Warmmono,
    }

    /// <summary>
    /// The step by which correction values move. The int setting CorrectionStep (default 2) is cast to
    /// this type, so values without a name are valid steps too.
    /// </summary>
    public enum ImageCorrectionStep
    {
        Preview = 1,
        ColorCorrect = 2,
    }

    /// <summary>
    /// Automatic correction: on or off, colour mode, brightness and sharpness.
    /// </summary>
    public class CorrectionParamApf : NotificationObject
    {
        private bool correct;
        public bool Correct
        {
            get { return this.correct; }
            set { SetProperty(ref this.correct, value); }
        }

        private ApfColor color;
        public ApfColor Color
        {
            get { return this.color; }
            set { SetProperty(ref this.color, value); }
        }

        private int brightness;
        public int Brightness
        {
            get { return this.brightness; }
            set { SetProperty(ref this.brightness, value); }
        }

        private int sharpness;
        public int Sharpness
        {
            get { return this.sharpness; }
            set { SetProperty(ref this.sharpness, value); }
        }
    }

    /// <summary>
    /// Red-eye correction: ManualCorrect is on while the red-eye points are corrected.
    /// </summary>
    public class CorrectionParamPivo : NotificationObject
    {
        private bool manualCorrect;
        public bool ManualCorrect
        {
            get { return this.manualCorrect; }
            set { SetProperty(ref this.manualCorrect, value); }
        }
    }

    /// <summary>
    /// Colour balance: yellow, magenta, cyan and density.
    /// </summary>
    public class CorrectionParamYmcd : NotificationObject
    {
        private int y;
        public int Y
        {
            get { return this.y; }
            set { SetProperty(ref this.y, value); }
        }

        private int m;
        public int M
        {
            get { return this.m; }
            set { SetProperty(ref this.m, value); }
        }

        private int c;
        public int C
        {
            get { return this.c; }
            set { SetProperty(ref this.c, value); }
        }

        private int d;
        public int D
        {
            get { return this.d; }
            set { SetProperty(ref this.d, value); }
        }
    }

    /// <summary>
    /// All correction parameters of one photo. A change inside Apf, Pivo or Ymcd is raised as a change
    /// of that part.
    /// </summary>
    public class CorrectionParam : NotificationObject
    {
        public CorrectionParam()
        {
            this.Apf = new CorrectionParamApf();
            this.Pivo = new CorrectionParamPivo();
            this.Ymcd = new CorrectionParamYmcd();
        }

        private ImageCorrectionStep step = ImageCorrectionStep.ColorCorrect;
        public ImageCorrectionStep Step
        {
            get { return this.step; }
            set { SetProperty(ref this.step, value); }
        }

        private CorrectionParamApf apf;
        public CorrectionParamApf Apf
        {
            get { return this.apf; }
            set { this.SetPart(ref this.apf, value); }
        }

        private CorrectionParamPivo pivo;
        public CorrectionParamPivo Pivo
        {
            get { return this.pivo; }
            set { this.SetPart(ref this.pivo, value); }
        }

        private CorrectionParamYmcd ymcd;
        public CorrectionParamYmcd Ymcd
        {
            get { return this.ymcd; }
            set { this.SetPart(ref this.ymcd, value); }
        }

        /// <summary>
        /// Copies every value of source, red-eye correction included, into this object's parts.
        /// </summary>
        public void Copy(CorrectionParam source)
        {
            this.CopyWithoutRedEye(source);
            this.Pivo.ManualCorrect = source.Pivo.ManualCorrect;
        }

        /// <summary>
        /// Copies every value of source except the red-eye correction (Pivo).
        /// </summary>
        public void CopyWithoutRedEye(CorrectionParam source)
        {
            this.Step = source.Step;
            this.Apf.Correct = source.Apf.Correct;
            this.Apf.Color = source.Apf.Color;
            this.Apf.Brightness = source.Apf.Brightness;
            this.Apf.Sharpness = source.Apf.Sharpness;
            this.Ymcd.Y = source.Ymcd.Y;
            this.Ymcd.M = source.Ymcd.M;
            this.Ymcd.C = source.Ymcd.C;
            this.Ymcd.D = source.Ymcd.D;
        }

        private void SetPart<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
            where T : NotificationObject
        {
            if (storage != null)
            {
                storage.PropertyChanged -= this.OnPartChanged;
            }
            storage = value;
            if (storage != null)
            {
                storage.PropertyChanged += this.OnPartChanged;
            }
            this.OnPropertyChanged(propertyName);
        }

        private void OnPartChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == this.apf)
            {
                this.OnPropertyChanged("Apf");
            }
            else if (sender == this.pivo)
            {
                this.OnPropertyChanged("Pivo");
            }
            else
            {
                this.OnPropertyChanged("Ymcd");
            }
        }
    }
}
