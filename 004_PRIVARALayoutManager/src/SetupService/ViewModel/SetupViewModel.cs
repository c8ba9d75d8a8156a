/*
 * Top-level view model for the setup window. The constructor loads a SetupModel and builds four
 * child view models on that same model and its Config, so edits in any tab change the shared model
 * in place. OK saves and closes, and Cancel only closes. The closing and shutdown paths go through
 * ConfirmApply, which asks whether to save when any child reports IsModified and nothing has been
 * committed. After the window closes, Closed loads the settings again, drops the children and
 * calls CleanupMamlFiles.
 */
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Properties;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    internal class SetupViewModel : BindableBase
    {
        string versionInfo;
        /// <summary>
        /// バージョン情報を取得もしくは設定します。
        /// </summary>
        public string VersionInfo
        {
            get { return versionInfo; }
            set { SetProperty(ref versionInfo, value); }
        }

        FrameSettingsViewModel frameSettingsVM;
        /// <summary>
        /// 図枠カスタマイズに関する設定を取得もしくは設定します。
        /// </summary>
        public FrameSettingsViewModel FrameSettingsVM
        {
            get { return frameSettingsVM; }
            set { SetProperty(ref frameSettingsVM, value); }
        }

        LayoutSettingsViewModel layoutSettingsVM;
        /// <summary>
        /// レイアウトの編集に関する設定を取得もしくは設定します。
        /// </summary>
        public LayoutSettingsViewModel LayoutSettingsVM
        {
            get { return layoutSettingsVM; }
            set { SetProperty(ref layoutSettingsVM, value); }
        }

        MediaSettingsViewModel mediaSettingsVM;
        /// <summary>
        /// メディア設定を取得もしくは設定します。
        /// </summary>
        public MediaSettingsViewModel MediaSettingsVM
        {
            get { return mediaSettingsVM; }
            set { SetProperty(ref mediaSettingsVM, value); }
        }

        SystemSettingsViewModel systemSetingsVM;
        /// <summary>
        /// システム設定を取得もしくは設定します。
        /// </summary>
        public SystemSettingsViewModel SystemSettingsVM
        {
            get { return systemSetingsVM; }
            set { SetProperty(ref systemSetingsVM, value); }
        }

        SetupModel Model { get; set; }

        public SetupViewModel()
        {
            try
            {
                // The wait cursor covers loading and building the children; the finally block
                // restores the default cursor even if loading throws.
                Mouse.OverrideCursor = Cursors.Wait;

                Model = new SetupModel();
                // Settings must be loaded before the children are built, because the media and
                // system children are constructed from Model.Config.
                Model.LoadSettings();

                FrameSettingsVM = new FrameSettingsViewModel(Model);
                LayoutSettingsVM = new LayoutSettingsViewModel(Model);
                // Media and system settings receive only the parts of Config they edit, not the
                // whole model.
                MediaSettingsVM = new MediaSettingsViewModel(Model.Config.MediaList);
                SystemSettingsVM = new SystemSettingsViewModel(Model.Config);

                Assembly asm = Assembly.GetExecutingAssembly();
                Version ver = asm.GetName().Version;

                VersionInfo = string.Format("{0} {1} {2}", Resources.Str_App_Name, Resources.Str_Com_Version, ver);
                var instance = AppInstanceSettings.Instance;
                instance.ClearSettings();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #region OKButton

        RelayCommand<UIElement> okCommand;
        /// <summary>
        /// OKボタンのコマンドです。
        /// </summary>
        public RelayCommand<UIElement> OkCommand
        {
            // The parameter can be any element inside the window; Window.GetWindow finds the
            // window to close.
            get { return okCommand = okCommand ?? new RelayCommand<UIElement>(Ok); }
        }

        /// <summary>
        /// OKボタンのアクションです。
        /// </summary>
        /// <param name="parameter"></param>
        void Ok(UIElement parameter)
        {
            // Saves before closing, so a later ConfirmApply sees IsCommited and does not ask
            // again.
            CommitSettings();
            Window window = Window.GetWindow(parameter);
            window.Close();
        }

        #endregion

        /// <summary>
        /// Set only by CommitSettings and never cleared, so once it is true, ConfirmApply no longer
        /// prompts for the life of this view model.
        /// </summary>
        bool isCommited;
        /// <summary>
        /// 設定が保存されたかどうかを取得もしくは設定します。
        /// </summary>
        public bool IsCommited
        {
            get { return isCommited; }
            set { SetProperty(ref isCommited, value); }
        }

        /// <summary>
        /// 各設定の変更状態を判定します。
        /// </summary>
        public bool IsModified
        {
            get
            {
                // Computed on each read and raises no change notification; all four children must
                // be set, which holds from construction until Closed clears them.
                var modified = FrameSettingsVM.IsModified ||
                               LayoutSettingsVM.IsModified ||
                               MediaSettingsVM.IsModified ||
                               SystemSettingsVM.IsModified;
                return modified;
            }
        }

        #region CancelButton

        RelayCommand<UIElement> cancelCommand;
        /// <summary>
        /// キャンセルボタンのコマンドです。
        /// </summary>
        public RelayCommand<UIElement> CancelCommand
        {
            get { return cancelCommand = cancelCommand ?? new RelayCommand<UIElement>(Cancel); }
        }

        /// <summary>
        /// キャンセルボタンのアクションです。
        /// </summary>
        /// <param name="parameter"></param>
        void Cancel(UIElement parameter)
        {
            // Does not save or ask anything itself; it only closes the window found from the
            // element.
            Window window = Window.GetWindow(parameter);
            window.Close();
        }

        #endregion

        #region ShutdownCommand

        RelayCommand shutdownCommand;
        /// <summary>
        /// シャットダウンのコマンドです。
        /// </summary>
        public RelayCommand ShutdownCommand
        {
            get { return shutdownCommand = shutdownCommand ?? new RelayCommand(Shutdown); }
        }

        void Shutdown()
        {
            // Returns early only when the user cancels the save prompt; choosing No continues
            // toward shutdown without saving.
            var result = ConfirmApply();
            if (!result)
            {
                return;
            }

            var sysSetting = Model.Config.SystemSettings;
            // The exit prompt appears only when confirmation is enabled, and only OK goes on;
            // Cancel or closing the box aborts.
            if (sysSetting.ShowExitConfirmation)
            {
                var ret = MessageBox.Show(
                Resources.Str_Msg_AppClose,
                Resources.Str_Msg_Confirm,
                MessageBoxButton.OKCancel,
                MessageBoxImage.Question);
                if (ret != MessageBoxResult.OK)
                {
                    return;
                }
            }

            // Shuts down the whole application, not just the setup window.
            App.Current.Shutdown();
        }

        #endregion

        #region ClosingCommand

        RelayCommand<CancelEventArgs> closingCommand;
        /// <summary>
        /// ウィンドウ終了時に呼ばれるコマンドです。
        /// </summary>
        public RelayCommand<CancelEventArgs> ClosingCommand
        {
            get { return closingCommand = closingCommand ?? new RelayCommand<CancelEventArgs>(Closing); }
        }

        /// <summary>
        /// ウィンドウ終了時に呼ばれるアクションです。
        /// </summary>
        /// <param name="parameter"></param>
        void Closing(CancelEventArgs parameter)
        {
            var result = ConfirmApply();
            if (!result)
            {
                // Setting Cancel keeps the window open when the user cancels the save prompt.
                parameter.Cancel = true;
            }
        }

        #endregion

        #region ClosedCommand

        RelayCommand closedCommand;
        /// <summary>
        /// ウィンドウ終了後に呼ばれるコマンドです。
        /// </summary>
        public RelayCommand ClosedCommand
        {
            get { return closedCommand = closedCommand ?? new RelayCommand(Closed); }
        }

        /// <summary>
        /// ウィンドウ終了後に呼ばれるアクションです。
        /// </summary>
        void Closed()
        {
            // Loads the settings again, so that later use of Model starts from the loaded state
            // rather than from edits that were not saved.
            Model.LoadSettings();

            // Dropping the children lets them be collected; IsModified must not be read after this
            // point because it dereferences them.
            FrameSettingsVM = null;
            LayoutSettingsVM = null;
            MediaSettingsVM = null;
            SystemSettingsVM = null;

            // The first collection queues finalizable objects, WaitForPendingFinalizers runs their
            // finalizers, and the second collection reclaims them; all of this finishes before
            // CleanupMamlFiles runs.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Model.CleanupMamlFiles();
        }

        #endregion

        /// <summary>
        /// 各設定を確定させます。
        /// </summary>
        void CommitSettings()
        {
            // Saves first, then marks the settings committed, then calls AppUtility.ChangeSkin on
            // the running application.
            Model.SaveSettings();
            IsCommited = true;

            var app = App.Current;
            AppUtility.ChangeSkin(app);
        }

        /// <summary>
        /// 設定を確定するか確認します。
        /// </summary>
        /// <returns></returns>
        bool ConfirmApply()
        {
            // Asks only when something changed and nothing was committed. Yes saves and returns
            // true, Cancel returns false to stop the close or shutdown, and No falls through to
            // return true without saving.
            if (!IsCommited && IsModified)
            {
                var result = MessageBox.Show(
                    Resources.Str_Msg_ConfirmApply,
                    Resources.Str_Msg_Confirm,
                    MessageBoxButton.YesNoCancel,
                    MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    CommitSettings();
                    return true;
                }

                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
