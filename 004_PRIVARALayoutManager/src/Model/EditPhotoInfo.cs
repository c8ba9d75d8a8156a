/*
 * Pairs a photo path with the ImageEditParam that says how that photo is edited. Both setters go
 * through BindableBase.SetProperty, so bound views see each replacement. Both values start null
 * until assigned.
 */
using BaseLibrary.Common;
using System.Windows;
using PRIVARA.LayoutManager.Model;
using PRIVARA.OrderController.Imaging;

namespace PRIVARA.LayoutManager.Model
{
    // 編集された写真情報を保持するクラス
    class EditPhotoInfo : BindableBase
    {
        private string photoPath; // 選択された写真のパス
        public string PhotoPath
        {
            get { return photoPath; }
            set { SetProperty(ref photoPath, value); }
        }
        private ImageEditParam param;
        public ImageEditParam Param
        {
            get { return param; }
            set { SetProperty(ref param, value); }
        }
    }
}
