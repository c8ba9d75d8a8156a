/*
 * Tracks one photo as two paths: the one picked on the selection screen and the copy edited to fit
 * a layout. Both setters notify through BindableBase.SetProperty.
 */
using BaseLibrary.Common;
using PRIVARA.OrderController.Imaging;

namespace PRIVARA.LayoutManager.Model
{
    // 選択された写真情報を保持するクラス
    class SelectedPhotoInfo : BindableBase
    {
        private string originalPath; // 写真選択画面の元の写真パス
        public string OriginalPath
        {
            get { return originalPath; }
            set { SetProperty(ref originalPath, value); }
        }
        private string workingPath; // レイアウトに合わせて編集された写真パス
        public string WorkingPath
        {
            get { return workingPath; }
            set { SetProperty(ref workingPath, value); }
        }
    }
}
