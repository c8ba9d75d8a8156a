/*
 * Pairs a stored FrameInfo with its thumbnail for one list row; each property raises change
 * notification through SetProperty so bound views refresh.
 */
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model.Storage;
using System.Windows.Media;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class FrameListItemViewModel : BindableBase
    {
        private FrameInfo frame;
        public FrameInfo Frame
        {
            get { return frame; }
            set { this.SetProperty(ref frame, value); }
        }

        private ImageSource thumbnail;
        public ImageSource Thumbnail
        {
            get { return thumbnail; }
            set { this.SetProperty(ref thumbnail, value); }
        }
    }
}
