/*
 * Runs the last step of the print service: it renders all layouts to images, shows the progress,
 * and then sends the user back to the media-selection screen. StartRender deletes the thumbnails
 * and sets up a new renderer, a cancellation source and a progress reporter. It then waits for
 * RenderAsync to finish. Progress reports update ProgressValue, and NextCommand is enabled only
 * once that value reaches 100. CancelRender and OnClosing can stop the render through the shared
 * cancellation source. A failed render result also returns to media selection.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class ClosingViewModel : PrintServiceViewModelBase
    {
        private ImageRenderer renderer;
        private IProgress<RenderWorkProgressInfo> progress;
        /// <summary>
        /// A new source is made on each StartRender, and the render watches its token.
        /// </summary>
        private CancellationTokenSource cts;

        public bool IsCompleted
        {
            get { return isCompleted; }
            set { SetProperty(ref isCompleted, value); }
        }
        private bool isCompleted;

        public int ProgressValue
        {
            get { return progressValue; }
            set { SetProperty(ref progressValue, value); }
        }
        private int progressValue;

        public ClosingViewModel(ServiceModel model) : base(model)
        {
            this.ProgressValue = 0;
        }

        public void CancelRender()
        {
            if (cts != null) cts.Cancel();
        }

        #region StartRenderCommand
        public RelayCommand StartRenderCommand
        {
            get { return this.startRenderCommand = this.startRenderCommand ?? new RelayCommand(StartRender); }
        }
        private RelayCommand startRenderCommand;

        private async void StartRender()
        {
            // サムネイル削除
            model.CleanupAllThumbnails();

            // レンダリングインスタンス生成
            this.cts = new CancellationTokenSource();
            this.renderer = new ImageRenderer(model.DpofWriter, model.LayoutDataList);
            // Progress<T> sends each report to the context it was created on, so ProgressValue
            // changes reach the bound UI.
            this.progress = new Progress<RenderWorkProgressInfo>(p => { ProgressValue = p.CurrentValue; });

            // レンダリング実行
            bool result = await renderer.RenderAsync(progress, cts.Token);
            // If the render returns false, go straight back to media selection; otherwise ask
            // NextCommand to check again whether it can run.
            if (!result)
            {
                this.Parent.NavigateToSelectMedia(false);
            }
            else
            {
                this.NextCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region NextCommand
        public RelayCommand NextCommand
        {
            // Next can run only when ProgressValue is exactly 100; at 99 it stays disabled.
            get { return this.nextCommand = this.nextCommand ?? new RelayCommand(Next, () => this.ProgressValue == 100); }
        }
        private RelayCommand nextCommand;

        private void Next()
        {
            // トップ画面へ戻る
            this.Parent.NavigateToSelectMedia(false);
        }
        #endregion

        public override void OnClosing(CancelEventArgs parameter)
        {
            // The window never closes on its own; this screen handles the close by navigating or
            // cancelling instead.
            parameter.Cancel = true;

            // Before rendering finishes, the user must confirm; choosing Cancel in the dialog
            // leaves the render running.
            if (this.ProgressValue != 100)
            {
                var ret = MessageBox.Show(
                    Properties.Resources.Str_Msg_InitService,
                    Properties.Resources.Str_Msg_Confirm,
                    MessageBoxButton.OKCancel, MessageBoxImage.Question);
                // OK以外の場合は閉じない
                if (ret != MessageBoxResult.OK) return;
                // レンダリングを中断させる(コールバック側でメディア選択画面へ戻る)
                cts.Cancel();
            }
            else
            {
                // メディア選択画面へ戻る
                this.Parent.NavigateToSelectMedia(false);
            }
        }
    }
}
