using System;
using System.ComponentModel;
using System.Windows;
using PRIVARA.OrderController.Logging;

namespace PRIVARA.LayoutManager.PrintService.Controls
{
    /// <summary>
    /// The progress window. It runs the DoBackground handler on a BackgroundWorker as soon as it
    /// is shown. ShowDialog returns the handler's result, and false when the work was cancelled
    /// or threw.
    /// </summary>
    public partial class ProgressWindow : Window
    {
        private BackgroundWorker worker;

        /// <summary>
        /// バックグラウンド処理
        /// </summary>
        public event Func<DoWorkEventArgs, BackgroundWorker, bool> DoBackground;

        /// <summary>
        /// 見出しメッセージ
        /// </summary>
        public string HeaderMessage
        {
            get { return this.txtHeader.Text; }
            set { this.txtHeader.Text = value; }
        }

        /// <summary>
        /// 内容メッセージ
        /// </summary>
        public string ContentMessage
        {
            get { return this.txtContent.Text; }
            set { this.txtContent.Text = value; }
        }

        public ProgressWindow()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.worker = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true,
            };
            this.worker.DoWork += OnDoWork;
            this.worker.ProgressChanged += OnProgressChanged;
            this.worker.RunWorkerCompleted += OnRunWorkerCompleted;
            this.worker.RunWorkerAsync();
        }

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // The handler reports progress through the worker (percent, and a string array whose
            // second entry is the file name), sets e.Cancel when it stops on CancellationPending,
            // and returns whether it succeeded.
            e.Result = this.DoBackground(e, this.worker);
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.prgProgress.Value = e.ProgressPercentage;

            var state = e.UserState as string[];
            if (state != null)
            {
                this.txtFileName.Text = state[1];
            }
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Log.OutputLog(LogLevel.Error, e.Error);
                this.DialogResult = false;
                return;
            }

            // A cancelled run has no Result (reading it would throw), and counts as false.
            this.DialogResult = !e.Cancelled && (bool)e.Result;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            this.worker.CancelAsync();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // While the work runs, closing only asks it to stop; the window closes when the work
            // has ended.
            if (this.worker.IsBusy)
            {
                e.Cancel = true;
                this.worker.CancelAsync();
            }
        }
    }
}
