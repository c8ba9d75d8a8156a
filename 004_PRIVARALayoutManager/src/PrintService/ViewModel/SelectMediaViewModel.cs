/*
 * Backs the media-selection screen by listing available media from the model and turning a chosen
 * folder, either a standard location or a path passed in, into the model's media path. A local
 * path that the model accepts, and for which it can build a DPOF writer, leads on to photo
 * selection. UNC paths stop once the path is set. Closing the window is cancelled and replaced by
 * a return home.
 */
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;

using PRIVARA.OrderController.Logging;

using BaseLibrary.Common;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Net.NetworkInformation;



using System.Windows.Controls;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class SelectMediaViewModel : PrintServiceViewModelBase
    {
        #region プロパティ

        MediaList mediaList;
        public MediaList MediaList
        {
            get { return mediaList; }
            set { SetProperty(ref mediaList, value); }
        }

        string selectedDirectory;
        public string SelectedDirectory
        {
            get { return selectedDirectory; }
            set { SetProperty(ref selectedDirectory, value); }
        }

        string initialDirectory;
        public string InitialDirectory
        {
            get { return initialDirectory; }
            set { SetProperty(ref initialDirectory, value); }
        }
        #endregion

        #region コンストラクタ
        public SelectMediaViewModel(ServiceModel model) : base(model)
        {
            // When no model is passed, a new ServiceModel is assigned before GetMediaList is
            // called on it.
            if(model == null)
                this.model=new ServiceModel();

            MediaList = this.model.GetMediaList();

            
            // Restores the folder saved by the Folder case of SelectStandardMedia.
            InitialDirectory = Properties.Settings.Default.BrowseFolderPath;
        }
        #endregion

        void SelectMedia(string path)
        {
            try
            {
                // Parsing the path first means a relative or malformed path throws
                // UriFormatException before SetMediaPath is called, and the catch below logs it.
                var uri = new Uri(path);

                //選択したファイルのパスを設定
                var isSetPath = model.SetMediaPath(path);

                if(!isSetPath)
                    return;

                //ネットワークパスの場合は中断
                if (uri.IsUnc)
                {
                    return;
                }
                //DPOFWriterを生成
                var isCreateWriter = model.CreateDpofWriter();

                //DPOF生成成功
                if (isCreateWriter)
                {
                    var selectPage = new SelectPhotoViewModel(model);
                    Navigate(selectPage);
                    return;
                }

                // Reached only when CreateDpofWriter reports failure; the user sees an error box
                // and stays on this screen.
                MessageBox.Show(Properties.Resources.Str_Guide_Error, Properties.Resources.Str_Msg_Confirm, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception e)
            {
                // Exceptions, including any raised while navigating, are only logged, and no
                // message box is shown for them.
                Log.OutputLog(LogLevel.Error, e);
            }
        }

        #region 印刷メディア選択コマンド
        RelayCommand<string> selectStandardMediaCommand;
        public RelayCommand<string> SelectStandardMediaCommand
        {
            get { return selectStandardMediaCommand ?? (selectStandardMediaCommand = new RelayCommand<string>(SelectStandardMedia)); }
        }

        void SelectStandardMedia(string parameter)
        {
            var path = string.Empty;
            // An unknown parameter leaves path empty, and the check below then returns without
            // doing anything.
            switch (parameter)
            {
                case "MyPicture":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    break;

                case "Folder":
                    path = SelectedDirectory;

                    // An empty SelectedDirectory leaves the settings untouched. A non-empty one is
                    // saved before SelectMedia checks it, so even a folder that is later rejected
                    // becomes the next InitialDirectory.
                    if(string.IsNullOrEmpty(path))
                        break;

                    Properties.Settings.Default.BrowseFolderPath = path;
                    Properties.Settings.Default.Save();

                    break;
                case "Test":
                    path = @"D:\TestImage";
                    break;
            }
            

            if(string.IsNullOrEmpty(path))
                return;

            SelectMedia(path);
        }
        #endregion

        #region 選択した印刷メディアコマンド
        RelayCommand<string> selectUserMediaCommand;
        public RelayCommand<string> SelectUserMediaCommand
        {
            get { return selectUserMediaCommand ?? (selectUserMediaCommand = new RelayCommand<string>(SelectUserMedia)); }
        }

        void SelectUserMedia(string parameter)
        {
            // The parameter is used as the path as it is, so it must be an absolute path that Uri
            // can parse.
            SelectMedia(parameter);
        }
        #endregion

        #region 前画面へ戻るコマンド(印刷中止）

        RelayCommand abortCommand;
        public RelayCommand AbortCommand
        {
            get { return abortCommand ?? (abortCommand = new RelayCommand(Abort)); }
        }

        void Abort()
        {
            Navigate(new StartPageViewModel());
        }
        #endregion

        /// <summary>
        /// ウィンドウ終了ボタンが押された時に呼ばれるメソッド
        /// </summary>
        /// <param name="parameter">キャンセルイベント引数</param>
        public override void OnClosing(System.ComponentModel.CancelEventArgs parameter)
        {
            // Setting Cancel keeps the window open, and Parent.NavigateToHome is called instead.
            parameter.Cancel = true;
          
            Parent.NavigateToHome();
        }
    }
}
