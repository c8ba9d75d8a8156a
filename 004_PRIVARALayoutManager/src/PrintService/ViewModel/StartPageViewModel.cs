/*
 * Backs the start page. NextCommand opens media selection with a fresh ServiceModel, SetupCommand
 * shows the setup dialog, and ExitCommand exits using the stored confirmation setting. The
 * _ignoreConfirm flag ties these commands to OnClosing, which otherwise asks before closing when
 * ShowExitConfirmation is on.
 */
using System;
using System.ComponentModel;
using System.Windows;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;
using PRIVARA.LayoutManager.Properties;
using PRIVARA.LayoutManager.SetupService.View;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    /// <summary>
    /// トップ画面用ViewModel
    /// </summary>
    internal class StartPageViewModel : PageViewModelBase
    {
        private RelayCommand nextCommand;
        private RelayCommand setupCommand;
        private RelayCommand exitCommand;

        #region 次画面遷移処理用のコマンドプロパティ

        /// <summary>
        /// 次画面遷移処理
        /// </summary>
        public RelayCommand NextCommand
        {
            get { return nextCommand ?? (nextCommand = new RelayCommand(Next)); }
        }

        /// <summary>
        /// メディア選択画面へ遷移する
        /// </summary>
        private void Next()
        {
            // A new model on each press, so a session starts without state from an earlier
            // session's model.
            var model = new ServiceModel();
            Navigate(new SelectMediaViewModel(model));
        }

        #endregion

        #region 設定画面起動処理用のコマンドプロパティ

        /// <summary>
        /// 設定画面起動
        /// </summary>
        public RelayCommand SetupCommand
        {
            get { return setupCommand ?? (setupCommand = new RelayCommand(Setup)); }
        }

        /// <summary>
        /// While true, OnClosing returns without asking; it is set during the setup dialog and from
        /// Exit onward.
        /// </summary>
        private bool _ignoreConfirm = false;

        /// <summary>
        /// 設定画面起動処理
        /// </summary>
        private void Setup()
        {
            try
            {
                _ignoreConfirm = true;
                var window = new SetupWindow()
                {
                    Owner = App.Current.MainWindow,
                };
                window.ShowDialog();
            }
            finally
            {
                _ignoreConfirm = false;
                // A full collection after the dialog closes; finalizers run between the two passes
                // so the objects they release are reclaimed by the second pass.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        #endregion

        #region 印刷終了処理用のコマンドプロパティ

        /// <summary>
        /// 終了処理
        /// </summary>
        public RelayCommand ExitCommand
        {
            get { return exitCommand ?? (exitCommand = new RelayCommand(Exit)); }
        }

        /// <summary>
        /// 終了時コマンド
        /// </summary>
        private void Exit()
        {
            // Left true afterwards, so any later OnClosing skips its prompt; the stored
            // ShowExitConfirmation value goes to Exit(bool) instead.
            _ignoreConfirm = true;
            var systemSetting = new XmlStorageAdapter().GetSystemSettings();
            var flag = systemSetting.ShowExitConfirmation;
            Exit(flag);
        }

        #endregion

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="parameter">キャンセル可能なイベント引数</param>
        public override void OnClosing(CancelEventArgs parameter)
        {
            if (_ignoreConfirm)
            {
                return;
            }

            // Settings are read again on every close, so a value saved in the setup dialog applies
            // at once.
            var systemSetting = new XmlStorageAdapter().GetSystemSettings();
            var flag = systemSetting.ShowExitConfirmation;

            if (flag == true)
            {
                var result = MessageBox.Show(Resources.Str_Msg_AppClose, Resources.Str_Msg_Confirm, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                // Any result other than OK, such as Cancel or closing the box, keeps the window
                // open.
                if (result != MessageBoxResult.OK)
                {
                    parameter.Cancel = true;
                }
            }
        }
    }
}
