/*
 * Drives the photo selection screen. It lists the image files found on the chosen media, re-checks
 * the ones already in the model's selected list, and sorts them in the order set in system
 * settings. The constructor calls Initialize, which fills Source through ReadTargetPath and
 * GetSourceFiles. Initialize then reads capture dates on a worker task and applies sort
 * descriptions back on the UI thread through SetImageSortMethod. IsSortCompleted and the selection
 * count gate RegistCommand. Regist passes each selected path to model.SetPhoto behind a progress
 * window, then either navigates to the frame editing screen or reloads the list after a failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;
using PRIVARA.LayoutManager.PrintService.Controls;
using PRIVARA.LayoutManager.Properties;
using PRIVARA.OrderController.Logging;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    /// <summary>
    /// 画像選択画面用ViewModel
    /// </summary>
    internal class SelectPhotoViewModel : PrintServiceViewModelBase
    {
        private ObservableCollection<Photo> source;
        /// <summary>
        /// False from the start of Initialize until the UI-thread continuation has applied the
        /// sort; CanRegist requires it to be true.
        /// </summary>
        private bool isSortCompleted;
        private RelayCommand registCommand;
        private RelayCommand selectAllCommand;
        private RelayCommand unselectAllCommand;
        private RelayCommand prevCommand;

        /// <summary>
        /// 写真のファイル一覧
        /// </summary>
        public ObservableCollection<Photo> Source
        {
            get { return source; }
            set { SetProperty(ref source, value); }
        }

        /// <summary>
        /// ソートが完了したかどうか
        /// </summary>
        public bool IsSortCompleted
        {
            get { return isSortCompleted; }
            protected set
            {
                SetProperty(ref isSortCompleted, value);
                // Re-queried here because CanRegist depends on this flag; without it the register
                // button would not update when sorting finishes.
                RegistCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// 写真情報CollectionView
        /// </summary>
        public MultiSelectCollectionView<Photo> PhotoView { get; set; }

        /// <summary>
        /// サポート拡張子一覧
        /// </summary>
        private string[] _supportExts = new[] { ".jpg", ".jpeg", ".bmp", ".tif", ".tiff" };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectPhotoViewModel(ServiceModel model)
            : base(model)
        {
            Source = new ObservableCollection<Photo>();
            PhotoView = new MultiSelectCollectionView<Photo>(Source);
            // Selection changes re-query CanRegist, so the register button enables as soon as one
            // photo is checked and disables when none is.
            PhotoView.SelectedItems.CollectionChanged += (_, __) => RegistCommand.RaiseCanExecuteChanged();

            // A failed load is only logged; the view model is still built, with an empty or partly
            // filled list.
            var result = Initialize();
            if (result == false)
            {
                Log.OutputLog(LogLevel.Error, "Failed to Initialize SelectPhotoViewModel");
            }
        }

        /// <summary>
        /// 初期化処理を行う。
        /// </summary>
        /// <returns>
        /// 初期化処理に成功た場合、true
        /// 失敗した場合、false
        /// </returns>
        private bool Initialize()
        {
            // Resetting the flag and clearing sort descriptions lets Initialize run again after a
            // failed Regist; SetImageSortMethod only appends descriptions, so a second call
            // without the clear would stack duplicate keys.
            IsSortCompleted = false;
            PhotoView.SortDescriptions.Clear();

            var readResult = ReadTargetPath();
            if (readResult == false)
            {
                return false;
            }

            var setting = model.StorageAdapter.GetSystemSettings();
            var sortType = setting.ImageSortMethod;
            // Captured on the calling UI thread so the continuation that touches PhotoView and
            // IsSortCompleted runs there, not on the pool thread.
            var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            {
                try
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    Task
                        .Run(() =>
                        {
                            // CDなどの場合は日付を前もって取得しておく
                            if ((sortType == ImageSortMethodType.PhotoDateAsc) ||
                                (sortType == ImageSortMethodType.PhotoDateDesc))
                            {
                                // For date sorts only, each photo's DateImageTaken is read here,
                                // off the UI thread, and the built list is discarded. On CD media
                                // the reads run one at a time, elsewhere in parallel.
                                var isCd = Utility.CheckDriveType(model.MediaPath, DriveType.CDRom);
                                if (isCd)
                                {
                                    Source.Select(p => p.DateImageTaken).ToList();
                                }
                                else
                                {
                                    // HDDなどの場合は並列で日付を取得しておく
                                    Source.AsParallel().Select(p => p.DateImageTaken).ToList();
                                }
                            }
                        })
                        .ContinueWith(_ =>
                            {
                                // Runs even if the background read faulted, since ContinueWith is
                                // given no continuation options.
                                SetImageSortMethod(PhotoView, sortType);

                                // ソート完了後に、チェックボックスとソートを有効化する。
                                IsSortCompleted = true;
                            },
                            taskScheduler);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }

            // Returns true once the task is started; the sort finishes later and is signalled
            // through IsSortCompleted.
            return true;
        }


        /// <summary>
        /// 写真一覧をリストビューに読み込む
        /// </summary>
        private bool ReadTargetPath()
        {
            var result = false;
            Source.Clear();

            // Subfolders are searched only on removable or CD drives; on other drives only the top
            // level of MediaPath is listed.
            var isCd = Utility.CheckDriveType(model.MediaPath, DriveType.Removable, DriveType.CDRom);
            var filePass = GetSourceFiles(model.MediaPath, isCd).Select(o => o.FullName);
            var isFirstRun = false;
            try
            {
                // A file is re-checked only if some OriginalPath equals its full path as the exact
                // same string, case included.
                var selectedNames = model.SelectedPhotoList.Select(o => o.OriginalPath).ToList();
                foreach (var pass in filePass)
                {
                    var isSelected = isFirstRun || selectedNames.Any(o => (pass == o));
                    var photo = new Photo(pass);
                    Source.Add(photo);
                    if (isSelected)
                    {
                        PhotoView.SelectedItems.Add(photo);
                    }
                }
                result = true;
            }
            catch (Exception)
            {
                // Catches exceptions from the loop, such as a failing Photo constructor. Errors
                // from GetFiles are caught inside GetSourceFiles and give an empty list, which
                // still returns true.
                Log.OutputLog(LogLevel.Error, "Failed to add images");
                MessageBox.Show(Resources.Str_Guide_Error, Resources.Str_Msg_Confirm, MessageBoxButton.OK, MessageBoxImage.Hand);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 対象のイメージファイルを取得
        /// </summary>
        private IEnumerable<FileInfo> GetSourceFiles(string path, bool isAllDirectories)
        {
            var ofiles = new DirectoryInfo(path);
            // Folders that can't be read, such as a card's system folder, are skipped; hidden and
            // system files are still listed.
            var optionPath = new EnumerationOptions { RecurseSubdirectories = isAllDirectories, IgnoreInaccessible = true, AttributesToSkip = 0 };
            var tmp = new FileInfo[] { };

            try
            {
                // Extensions are lowercased so ".JPG" matches too. Names starting with "._" are
                // skipped. Any other exception is only traced, and an empty list is returned.
                tmp = ofiles
                    .GetFiles("*", optionPath)
                    .Where(f => _supportExts.Contains(f.Extension.ToLower()))
                    .Where(f => !(f.Name.StartsWith("._")))
                    .ToArray();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }

            return tmp;
        }

        /// <summary>
        /// コレクションビューにFilter/Sortを設定する
        /// </summary>
        /// <param name="io_collectionView">パラメータ情報を設定するコレクションビュー</param>
        /// <param name="sortType">並び替え順</param>
        private void SetImageSortMethod(ICollectionView io_collectionView, ImageSortMethodType sortType)
        {
            var sortTypeForSwitch = sortType;

            // Unknown values fall through default into ascending date order. Every order sorts by
            // Directory first, so photos stay grouped by folder and the chosen key orders them
            // within each folder. Descriptions are appended, so the caller must clear them first,
            // as Initialize does.
            switch (sortTypeForSwitch)
            {
                // 撮影日時
                default:
                case ImageSortMethodType.PhotoDateAsc:

                    io_collectionView.SortDescriptions.Add(new SortDescription("Directory", ListSortDirection.Ascending));
                    io_collectionView.SortDescriptions.Add(new SortDescription("DateImageTaken", ListSortDirection.Ascending));
                    // Path breaks ties between equal capture dates: with a.jpg and b.jpg in one
                    // folder and the same DateImageTaken, a.jpg comes first.
                    io_collectionView.SortDescriptions.Add(new SortDescription("Path", ListSortDirection.Ascending));
                    break;

                // 撮影日時（降順）
                case ImageSortMethodType.PhotoDateDesc:

                    io_collectionView.SortDescriptions.Add(new SortDescription("Directory", ListSortDirection.Ascending));
                    io_collectionView.SortDescriptions.Add(new SortDescription("DateImageTaken", ListSortDirection.Descending));
                    // Path also descends here, so in the same tie b.jpg comes before a.jpg.
                    io_collectionView.SortDescriptions.Add(new SortDescription("Path", ListSortDirection.Descending));
                    break;

                // ファイル名
                case ImageSortMethodType.FileNameAsc:

                    io_collectionView.SortDescriptions.Add(new SortDescription("Directory", ListSortDirection.Ascending));
                    io_collectionView.SortDescriptions.Add(new SortDescription("Path", ListSortDirection.Ascending));
                    break;

                // ファイル名（降順）
                case ImageSortMethodType.FileNameDesc:

                    io_collectionView.SortDescriptions.Add(new SortDescription("Directory", ListSortDirection.Ascending));
                    io_collectionView.SortDescriptions.Add(new SortDescription("Path", ListSortDirection.Descending));
                    break;
            }
        }

        /// <summary>
        /// 登録実行Command
        /// </summary>
        public RelayCommand RegistCommand
        {
            // Created lazily; the IsSortCompleted setter reaches it during Initialize, so the
            // command exists before the constructor returns.
            get { return registCommand ?? (registCommand = new RelayCommand(Regist, CanRegist)); }
        }

        /// <summary>
        /// 登録
        /// </summary>
        private void Regist()
        {
            // Builds the list in the view's sorted order, not selection order, matching items by
            // reference. Example: the view shows A, B, C and the user checked C then A; the list
            // is A, C.
            var selectedList =
                PhotoView.Cast<Photo>()
                    .Where(o => PhotoView.SelectedItems.Any(i => ReferenceEquals(i, o)))
                    .Select(o => o.Path)
                    .ToList();

            if (selectedList.Count() == 0)
            {
                return;
            }

            var window = new ProgressWindow()
            {
                HeaderMessage = string.Empty,
                ContentMessage = Resources.Str_Msg_Loading,
                Owner = App.Current.MainWindow,
            };

            var isFailed = false;

            window.DoBackground += (e, worker) =>
            {
                model.ClearPhotoList();

                var sum = selectedList.Count();
                var i = 0;

                foreach (var path in selectedList)
                {
                    // Checked before each file, so a cancel takes effect between files, not in the
                    // middle of one.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return false;
                    }

                    var isSucceeded = model.SetPhoto(path);

                    if (isSucceeded == false)
                    {
                        Log.OutputLog(LogLevel.Error, "Failed to copy files. ({0})", path);
                        isFailed = true;
                        // Stops at the first failed file; isFailed is captured by this handler and
                        // read after ShowDialog returns.
                        return false;
                    }
                    // The percent is computed before i is incremented, so with 4 files the reports
                    // are 0, 25, 50 and 75; this loop never reports 100.
                    worker.ReportProgress((int)((double)i / sum * 100), new[] { null, Path.GetFileName(path) });
                    i++;
                }

                return true;
            };

            var dialogResult = window.ShowDialog();

            if (isFailed == true)
            {
                MessageBox.Show(Resources.Str_Guide_Error, Resources.Str_Msg_Confirm, MessageBoxButton.OK, MessageBoxImage.Hand);
                // Reloads and re-sorts the media listing, then forces the cancel path below so no
                // navigation happens.
                Initialize();
                dialogResult = false;
            }

            // A cancelled or failed dialog leaves the user on this screen; only a true result
            // moves on.
            if ((dialogResult == null) ||
                (dialogResult == false))
            {
                Log.OutputLog(LogLevel.Info, "Navigation is canceled.");
                return;
            }

            // The editing screen receives this same model instance, holding the photos set above.
            var editFrame = new EditFrameViewModel(model);
            Navigate(editFrame);
        }

        /// <summary>
        /// [登録]を実行できるか判定
        /// </summary>
        private bool CanRegist()
        {
            var selectedItems = PhotoView.SelectedItems;
            // Both conditions are needed: photos checked while sorting is still running leave the
            // button disabled.
            return (IsSortCompleted && (selectedItems.Count > 0));
        }

        /// <summary>
        /// 「全て選択」ボタン・コマンドプロパティ
        /// </summary>
        public RelayCommand SelectAllCommand
        {
            get { return selectAllCommand ?? (selectAllCommand = new RelayCommand(SelectAll)); }
        }

        /// <summary>
        /// 「全て選択」処理
        /// </summary>
        private void SelectAll()
        {
            PhotoView.SelectAll();
        }

        /// <summary>
        /// 「全て解除」ボタン・コマンドプロパティ
        /// </summary>
        public RelayCommand UnselectAllCommand
        {
            get { return unselectAllCommand ?? (unselectAllCommand = new RelayCommand(UnselectAll)); }
        }

        /// <summary>
        /// 「全て解除」処理
        /// </summary>
        private void UnselectAll()
        {
            PhotoView.DeselectAll();
        }

        /// <summary>
        /// 戻るボタン・コマンドプロパティ
        /// </summary>
        public RelayCommand PrevCommand
        {
            get { return prevCommand ?? (prevCommand = new RelayCommand(Prev)); }
        }

        /// <summary>
        /// 戻る（メディア選択画面へ）
        /// </summary>
        private void Prev()
        {
            Parent.NavigateToSelectMedia(true);
        }
    }
}
