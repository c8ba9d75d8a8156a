/*
 * Exposes the system settings of a Config to the settings screen. Most properties are pass-through
 * wrappers: the getter reads the SystemSettingInfo held in Model, and the setter writes straight
 * into it, raises PropertyChanged and sets IsModified. Edits therefore reach the shared config at
 * once, and saving is left to the caller. The font and preset lists are shown through read-only
 * wrappers, which RegistFont and RegistPresetInfo rebuild whenever they replace the underlying
 * list. The constructor ends by clearing IsModified, because building the font list sets it.
 */
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model.Storage;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    /// <summary>
    /// システム設定のViewModel
    /// </summary>
    class SystemSettingsViewModel : BindableBase
    {
        /// <summary>
        /// Cleared at the end of the constructor and set by every wrapper setter except
        /// CorrectionStep and RegistedPresetList.
        /// </summary>
        bool isModified;
        /// <summary>
        /// 設定が修正されたかを返します。
        /// </summary>
        public bool IsModified
        {
            get { return isModified; }
            set { SetProperty(ref isModified, value); }
        }

        #region SystemSettingInfo Friendship

        SystemSettingInfo Model { get; set; }

        /// <summary>
        /// 編集結果保存日数
        /// </summary>
        public long OrderSaveDays
        {
            get { return Model.OrderSaveDays; }
            set
            {
                // There is no equality check: writing the current value again still raises the
                // change and sets IsModified, and the same holds for the other wrappers.
                Model.OrderSaveDays = value;
                OnPropertyChanged(nameof(OrderSaveDays));
                IsModified = true;
            }
        }

        /// <summary>
        /// 編集結果出力先パス
        /// </summary>
        public string OrderOutputPath
        {
            get { return Model.OrderOutputPath; }
            set
            {
                Model.OrderOutputPath = value;
                OnPropertyChanged(nameof(OrderOutputPath));
                IsModified = true;
            }
        }

        /// <summary>
        /// どこでも管理メニューを有効にするかを取得もしくは設定します。
        /// </summary>
        public bool ShowAdminMenu
        {
            get { return Model.ShowAdminMenu; }
            set
            {
                Model.ShowAdminMenu = value;
                OnPropertyChanged(nameof(ShowAdminMenu));
                IsModified = true;
            }
        }

        /// <summary>
        /// 起動後に開始画面から編集画面に移動させるかどうかを取得もしくは設定します。
        /// </summary>
        public bool HideStartPage
        {
            get { return Model.HideStartPage; }
            set
            {
                Model.HideStartPage = value;
                OnPropertyChanged(nameof(HideStartPage));
                IsModified = true;
            }
        }

        /// <summary>
        /// 起動直後にライセンスに同意するように求めるかを取得もしくは設定します。
        /// </summary>
        public bool ShowContractPage
        {
            get { return Model.ShowContractPage; }
            set
            {
                Model.ShowContractPage = value;
                OnPropertyChanged(nameof(ShowContractPage));
                IsModified = true;
            }
        }

        /// <summary>
        /// 終了時の確認をスキップするかを取得もしくは設定します。
        /// </summary>
        public bool IsSkipExitConfirmation
        {
            // Inverted view of ShowExitConfirmation: setting this to true stores false, which lets
            // SetupViewModel.Shutdown exit without its prompt.
            get { return !Model.ShowExitConfirmation; }
            set
            {
                Model.ShowExitConfirmation = !value;
                OnPropertyChanged(nameof(IsSkipExitConfirmation));
                IsModified = true;
            }
        }

        /// <summary>
        /// ディスク空き容量未満での警告を表示させるサイズ。
        /// </summary>
        public long AvailableFreeSpaceWarning
        {
            get { return Model.AvailableFreeSpaceWarning; }
            set
            {
                Model.AvailableFreeSpaceWarning = value;
                OnPropertyChanged(nameof(AvailableFreeSpaceWarning));
                IsModified = true;
            }
        }

        public ImageSortMethodType ImageSortMethod
        {
            get { return Model.ImageSortMethod; }
            set
            {
                Model.ImageSortMethod = value;
                OnPropertyChanged(nameof(ImageSortMethod));
                IsModified = true;
            }
        }

        /// <summary>
        /// フォントリストを取得もしくは設定します。
        /// </summary>
        ReadOnlyObservableCollection<FontFamily> registedFontList;
        /// <summary>
        /// フォントリストを取得もしくは設定します。
        /// </summary>
        public ReadOnlyObservableCollection<FontFamily> RegistedFontList
        {
            get { return registedFontList; }
            set
            {
                // Any assignment marks the settings modified, which is why the constructor resets
                // IsModified after its first assignment.
                SetProperty(ref registedFontList, value);
                IsModified = true;
            }
        }

        /// <summary>
        /// プリセットリストの保持用
        /// </summary>
        ReadOnlyObservableCollection<PresetInfo> registedPresetList;
        /// <summary>
        /// プリセットリストの保持用
        /// </summary>
        public ReadOnlyObservableCollection<PresetInfo> RegistedPresetList
        {
            get { return registedPresetList; }
            // Unlike the font list, replacing this wrapper does not set IsModified;
            // RegistPresetInfo sets the flag itself.
            set { SetProperty(ref registedPresetList, value); }
        }

        #endregion

        #region Config Friendship

        /// <summary>
        /// プリセット情報
        /// </summary>
        Config Config { get; set; }

        /// <summary>
        /// 編集結果コメント(末尾行に追加)
        /// </summary>
        public string OrderComment
        {
            // Reads and writes the SystemSettingInfo in Model, not Config, like the properties
            // above; Skin and IsFullScreenMode do the same.
            get { return Model.OrderComment; }
            set
            {
                Model.OrderComment = value;
                OnPropertyChanged(nameof(OrderComment));
                IsModified = true;
            }
        }

        /// <summary>
        /// スキンを取得もしくは設定します。
        /// </summary>
        public Skins Skin
        {
            get { return Model.Skin; }
            set
            {
                Model.Skin = value;
                OnPropertyChanged(nameof(Skin));
                IsModified = true;
            }
        }

        /// <summary>
        /// フルスクリーンモードかどうかを取得もしくは設定します。
        /// </summary>
        public bool IsFullScreenMode
        {
            get { return Model.IsFullScreenMode; }
            set
            {
                Model.IsFullScreenMode = value;
                OnPropertyChanged(nameof(IsFullScreenMode));
                IsModified = true;
            }
        }

        public int CorrectionStep
        {
            get { return Model.CorrectionStep; }
            set
            {
                // Unlike the other wrappers, this setter leaves IsModified unchanged;
                // RegistPresetInfo sets the value together with the presets and marks the change.
                Model.CorrectionStep = value;
                OnPropertyChanged(nameof(CorrectionStep));
            }
        }

        /// <summary>
        /// プリセットのリストを登録します。
        /// </summary>
        /// <param name="presets">プリセットのリスト</param>
        /// <returns></returns>
        public bool RegistPresetInfo(IEnumerable<PresetInfo> presets, int correctionStep)
        {
            // Replaces the preset list in Config with a new PresetList built from presets; the
            // existing read-only wrapper is bound to the previous list, so it is rebuilt below.
            Config.PresetList = new PresetList(presets);
            CorrectionStep = correctionStep;
            RegistedPresetList = new ReadOnlyObservableCollection<PresetInfo>(Config.PresetList);
            IsModified = true;
            // Always true; this method has no failure path.
            return true;
        }

        #endregion

        #region SetOrderOutputPathCommand

        RelayCommand<string> setOrderOutputPathCommand;
        /// <summary>
        /// 編集結果の出力先を設定するコマンドを取得します。
        /// </summary>
        public RelayCommand<string> SetOrderOutputPathCommand
        {
            get { return setOrderOutputPathCommand = setOrderOutputPathCommand ?? new RelayCommand<string>(SetOrderOutputPath); }
        }

        void SetOrderOutputPath(string parameter)
        {
            // Null or empty input is ignored and keeps the current path, although the
            // OrderOutputPath setter itself accepts an empty string.
            if (string.IsNullOrEmpty(parameter))
            {
                return;
            }

            OrderOutputPath = parameter;
        }

        #endregion

        public SystemSettingsViewModel()
        {
        }

        public SystemSettingsViewModel(Config config)
        {
            #region SystemSettingInfo

            Model = config.SystemSettings;
            // Built from the model's font list; assigning it through the setter sets IsModified.
            RegistedFontList = new ReadOnlyObservableCollection<FontFamily>(Model.RegistedFontList);

            #endregion

            #region Config

            Config = config;
            // Wraps the presets already in the config, so the screen shows them before any
            // RegistPresetInfo call.
            RegistedPresetList = new ReadOnlyObservableCollection<PresetInfo>(Config.PresetList);

            #endregion

            // Resets the flag raised by the RegistedFontList assignment above, so a freshly opened
            // screen counts as unmodified.
            IsModified = false;
        }

        /// <summary>
        /// フォント設定を登録させます。
        /// </summary>
        /// <param name="fontList"></param>
        public void RegistFont(ObservableCollection<FontFamily> fontList)
        {
            // Assigns the new collection to the model, then rebuilds the wrapper from the model's
            // list, since a wrapper made earlier is bound to the earlier collection.
            Model.RegistedFontList = fontList;
            RegistedFontList = new ReadOnlyObservableCollection<FontFamily>(Model.RegistedFontList);
            IsModified = true;
        }

        public ObservableCollection<FontFamily> GetFontList()
        {
            // Returns the model's list rather than the read-only wrapper; changing its contents
            // through this reference does not set IsModified.
            return Model.RegistedFontList;
        }
    }
}
