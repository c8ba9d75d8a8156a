/*
 * Bindable holder for four media-entry values: a name, a path, an enabled flag and an icon path.
 * The class is marked obsolete. Each property stores its value through BindableBase.SetProperty,
 * and the class has no other logic.
 */
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    /// <summary>
    /// 未使用
    /// </summary>
    [System.Obsolete]
    class MediaItemViewMode : BindableBase
    {
        string mediaName;
        public string MediaName
        {
            get { return mediaName; }
            set { SetProperty(ref mediaName, value); }
        }

        string path;
        public string Path
        {
            get { return path; }
            set { SetProperty(ref path, value); }
        }

        bool isEnabled;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetProperty(ref isEnabled, value); }
        }

        string iconPath;
        public string IconPath
        {
            get { return iconPath; }
            set { SetProperty(ref iconPath, value); }
        }
        public MediaItemViewMode()
        {
        }
    }
}
