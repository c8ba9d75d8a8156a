/*
 * Backs the order-preview screen by copying the model's layout pages into an observable list,
 * wrapped by a multi-select view, and by exposing commands that go forward to closing, back to
 * layout editing, or home to the start page. The test-print command renders every page as a
 * numbered JPEG into a new time-stamped folder on the desktop. Rendering runs in a modal
 * ProgressWindow's background handler. Each page is handed to a one-thread STA scheduler and the
 * worker waits for its result, so pages are written one at a time and in order, and a failure or
 * cancellation stops the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using BaseLibrary.Common;

using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.PrintService.Controls;

using PRIVARA.OrderController.Imaging;
using PRIVARA.OrderController.Logging;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class OrderPreviewViewModel : PrintServiceViewModelBase
    {

        #region プロパティ

        ObservableCollection<LayoutData> pageList;
        public ObservableCollection<LayoutData> PageList
        {
            get { return pageList; }
            set { SetProperty(ref pageList, value); }
        }

        public MultiSelectCollectionView<LayoutData> PageView { get; set; }

        #endregion

        #region コンストラクタ

        public OrderPreviewViewModel(ServiceModel model) : base(model)
        {
            // PageList is filled once from model.LayoutDataList, and later changes to the model's
            // list are not copied in.
            PageList = new ObservableCollection<LayoutData>();
            PageView = new MultiSelectCollectionView<LayoutData>(PageList);
            foreach (var item in this.model.LayoutDataList)
            {
                PageList.Add(item);
            }

        }
        #endregion

        #region コマンド

        #region 印刷コマンド
        RelayCommand orderCommand;
        public RelayCommand OrderCommand
        {
            // The command is created on first access, and the same instance is returned after
            // that.
            get { return orderCommand ?? (orderCommand = new RelayCommand(Order)); }
        }

        void Order()
        {
            Navigate(new ClosingViewModel(model));
        }
        #endregion

        #region 前画面へ戻るコマンド
        RelayCommand prevCommand;
        public RelayCommand PrevCommand
        {
            get { return prevCommand ?? (prevCommand = new RelayCommand(Prev)); }
        }

        void Prev()
        {
            Navigate(new EditLayoutViewModel(model));
        }
        #endregion

        #region 印刷中止コマンド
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

        #region テスト印刷コマンド
        RelayCommand testPringCommand;
        public RelayCommand TestPrintCommand
        {
            get { return testPringCommand ?? (testPringCommand = new RelayCommand(TestPrint)); }
        }

        void TestPrint()
        {
            //仮コード
            var pages = model.LayoutDataList;

            //出力先パス(エクスポート先)
            var outputPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            //フォルダ名
            var folderName = DateTime.Now.ToString("yyMMddHHmmss");

            //出力パス
            var targetPath = System.IO.Path.Combine(outputPath, folderName);


            // Every false result shows the same error box, so the message does not tell which step
            // failed.
            var result = ExportImages(targetPath, pages);
            //Image作成失敗
            if (!result)
                MessageBox.Show(Properties.Resources.Str_Guide_Error, Properties.Resources.Str_Msg_Confirm, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        #endregion
        #endregion

        #region イメージ出力関連

        bool ExportImages(string targetPath, IEnumerable<LayoutData> pages)
        {
            // An existing folder ends the export with false before anything is written.
            if (System.IO.Directory.Exists(targetPath))
            {
                //既に存在するため異常終了
                Log.OutputLog(LogLevel.Info, "Already exists export directory.    ({0})", targetPath);
                return false;
            }

            try
            {
                //ディレクトリ作成
                System.IO.Directory.CreateDirectory(targetPath);
            }
            catch (Exception e)
            {
                //エラー
                Log.OutputLog(LogLevel.Error, "Failed to create directory ({0})", e.Message);
                return false;
            }

            //進捗ウィンドウ
            var worker = new ProgressWindow()
            {
                HeaderMessage = String.Empty,
                Owner = Application.Current.MainWindow
            };

            //出力処理
            worker.DoBackground += (e, backgroundWorker) =>
            {

                //画像レンダラ
                var renderer = new ImageRenderer(null, pages);

                //トータルレイアウト数
                var total = pages.Count();

                //現在レイアウト番号
                var count = 0;

                //レイアウト分ループ
                foreach (var p in pages)
                {
                    // Cancellation is checked only between pages, so a page that is already
                    // rendering finishes first.
                    if (backgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return false;
                    }

                    //UIスレッドフリーズ回避
                    //セカンダリSTAスレッドを生成しレンダリング実行
                    using (var sta = new StaTaskSchedulerEx(1))
                    {
                        // Each page gets its own one-thread STA scheduler, disposed after that
                        // page. task.Result blocks this background thread until the page is
                        // written.
                        var task
                        = Task.Factory.StartNew(() =>
                        {
                            //ファイル名作成
                            var fileName = String.Format("{0:D4}.jpg", count);
                            var outputFile = System.IO.Path.Combine(targetPath, fileName);

                            //イメージ出力
                            var isSave = RenderImage(renderer, p, outputFile);

                            if (!isSave)
                            {
                                //異常終了
                                Log.OutputLog(LogLevel.Error, "Failed to export image.({0})", fileName);
                                return false;
                            }

                            count++;

                            //進捗表示
                            var per = (int)((double)count / (double)total * 100);
                            // The file name travels as the second element of the user state.
                            backgroundWorker.ReportProgress(per, new string[] { null, fileName });

                            return true;
                        }
                        , System.Threading.CancellationToken.None
                        , TaskCreationOptions.None
                        , sta
                        );

                        // A failed page returns false at once, and pages already written stay in
                        // the folder.
                        if (!task.Result)
                            return false;

                    }

                    // Forces a full collection and a finalizer run between pages, so memory from
                    // the previous render is reclaimed before the next one.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }

                //Image作成完了
                return true;
            };

            //進捗表示
            var result = worker.ShowDialog();

            // A null dialog result counts as a cancel; otherwise the dialog's own bool is
            // returned.
            if (!result.HasValue)
            {
                //ユーザーキャンセル
                return false;
            }

            return (bool)result;
        }


        /// <summary>
        /// レイアウトページをイメージファイルとしてエクスポートする
        /// </summary>
        /// <param name="renderer">画像レンダラ</param>
        /// <param name="p">レイアウト情報</param>
        /// <param name="path">出力パス</param>
        /// <returns>出力に成功したかどうか</returns>
        bool RenderImage(ImageRenderer renderer, LayoutData p, string path)
        {

            // Exceptions from RenderPage or FileOut are logged and give false; otherwise FileOut's
            // own result is returned. The finally block collects garbage on both paths.
            var result = false;
            try
            {
                //イメージ作成
                var img = renderer.RenderPage(p);

                //イメージ出力
                result = renderer.FileOut(img, path);
            }
            catch (Exception e)
            {
                //エラー
                Log.OutputLog(LogLevel.Error, "Failed to Rendering. ({0})", e.Message);
                return false;
            }
            finally
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

            return result;
        }



        #endregion
    }
}
