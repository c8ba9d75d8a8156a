using PRIVARA.LayoutManager.Properties;
using PRIVARA.OrderController.Imaging;

namespace PRIVARA.LayoutManager.Model
{
    /// <summary>
    /// Settings shared by the pages. IsAutoAttachImages and IsRotateLayout are user settings,
    /// saved at once; the last used category, frame and correction last while the program runs.
    /// </summary>
    internal class AppInstanceSettings
    {
        private static readonly AppInstanceSettings instance = new AppInstanceSettings();
        public static AppInstanceSettings Instance
        {
            get { return instance; }
        }

        private AppInstanceSettings()
        {
        }

        public bool IsAutoAttachImages
        {
            get { return Settings.Default.IsAutoAttachImages; }
            set
            {
                Settings.Default.IsAutoAttachImages = value;
                Settings.Default.Save();
            }
        }

        public bool IsRotateLayout
        {
            get { return Settings.Default.IsRotateLayout; }
            set
            {
                Settings.Default.IsRotateLayout = value;
                Settings.Default.Save();
            }
        }

        public int? LastUsedCategory { get; set; }

        public string LastUsedFrame { get; set; }

        /// <summary>
        /// The last saved correction, or null.
        /// </summary>
        public CorrectionParam Param { get; private set; }

        /// <summary>
        /// Keeps a copy, without the red-eye points, which belong to one photo only.
        /// </summary>
        public void SaveCorrectionParam(CorrectionParam param)
        {
            var copy = new CorrectionParam();
            copy.CopyWithoutRedEye(param);
            Param = copy;
        }

        public void ClearSettings()
        {
            LastUsedCategory = null;
            LastUsedFrame = null;
            Param = null;
        }
    }
}
