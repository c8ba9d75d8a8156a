/*
 * Lets the user pick presets from a SQL file and move them between an unselected and a selected
 * list, bound through the window itself as data context. When the window first finishes rendering
 * it asks for the file, loads it through OCPresetReader and keeps the presets and the correction
 * step; if the user cancels or loading fails, DialogResult is set to false and the window closes.
 * UpdateUnselectedPresetList rebuilds the unselected list from all loaded presets minus those
 * whose PresetId is in the selected list, on each reassignment of SelectedPresetList and after
 * each add or remove. Committing sets DialogResult to true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PRIVARA.LayoutManager.Model.OCPreset;
using PRIVARA.LayoutManager.Model.Storage;
using PRIVARA.LayoutManager.Properties;
using PRIVARA.OrderController.Logging;
using Microsoft.Win32;

namespace PRIVARA.LayoutManager.SetupService.Controls
{
    /// <summary>
    /// RegistPresetWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class RegistPresetWindow : Window
    {
        /// <summary>未登録プリセットリストのプロパティ</summary>
        public static readonly DependencyProperty UnselectedPresetListProperty
            = DependencyProperty.Register("UnselectedPresetList",
                                            typeof(ObservableCollection<PresetInfo>), 
                                            typeof(RegistPresetWindow));


        /// <summary>登録済みプリセットリストのプロパティ</summary>
        public static readonly DependencyProperty SelectedPresetListProperty
            = DependencyProperty.Register("SelectedPresetList",
                                            typeof(ObservableCollection<PresetInfo>), 
                                            typeof(RegistPresetWindow),
                                            new PropertyMetadata(OnSelectedPresetList));

        /// <summary>キャリブレーションステッププロパティ</summary>
        public static readonly DependencyProperty CorrectionStepProperty
            = DependencyProperty.Register("CorrectionStep",
                                          typeof(int), 
                                          typeof(RegistPresetWindow),
                                          new PropertyMetadata(0));

        /// <summary>未登録プリセットリスト</summary>
        public ObservableCollection<PresetInfo> UnselectedPresetList
        {
            get { return (ObservableCollection<PresetInfo>)GetValue(UnselectedPresetListProperty); }
            set { SetValue(UnselectedPresetListProperty, value); }
        }

        /// <summary>登録済みプリセットリスト</summary>
        public ObservableCollection<PresetInfo> SelectedPresetList
        {
            get { return (ObservableCollection<PresetInfo>)GetValue(SelectedPresetListProperty); }
            set { SetValue(SelectedPresetListProperty, value); }
        }

        /// <summary>
        /// Presets read from the chosen file; null until ImportPreset succeeds, so
        /// SelectedPresetList must not be assigned before then, since its change callback filters
        /// this sequence.
        /// </summary>
        private IEnumerable<PresetInfo> allPresetList;

        private static void OnSelectedPresetList(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var win = d as RegistPresetWindow;

            if (win != null)
            {
                win.UpdateUnselectedPresetList();
            }
        }

        /// <summary>
        /// キャリブレーションステップ
        /// </summary>
        public int CorrectionStep
        {
            get { return (int)GetValue(CorrectionStepProperty); }
            // The setter is protected, so outside code can read the step but only this class or a
            // subclass sets it; ImportPreset copies it from the reader.
            protected set { SetValue(CorrectionStepProperty, value); }
        }

        private void UpdateUnselectedPresetList()
        {
            // Matching is by PresetId, not by reference: with loaded presets whose ids are 1, 2
            // and 3 and a selected list holding id 2, the new unselected list holds 1 and 3.
            this.UnselectedPresetList = 
                new ObservableCollection<PresetInfo>(this.allPresetList
                                                        .Where(o => !this.SelectedPresetList.Any(i => i.PresetId == o.PresetId)));
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RegistPresetWindow()
        {
            this.InitializeComponent();
            this.DataContext = this;
        }

        /// <summary>
        /// ウィンドウ表示時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // A false result covers both a cancelled file dialog and a failed load, and both close
            // the window.
            var res = ImportPreset();
            if (!res)
            {
                Log.OutputLog(LogLevel.Trace, "Cancel to open RegistPresetWindow");
                // Setting DialogResult closes the dialog window and makes ShowDialog return false
                // to the caller.
                this.DialogResult = false;
                return;
            }

            this.UnselectedPresetList = new ObservableCollection<PresetInfo>(this.allPresetList);
            // Assigning this fires OnSelectedPresetList, which recomputes the unselected list from
            // allPresetList; with an empty selection that gives every loaded preset.
            this.SelectedPresetList = new ObservableCollection<PresetInfo>();

            // FirstOrDefault gives null on an empty list, so a file with no presets leaves both
            // lists without a highlighted item.
            this.lstUnselectedPreset.SelectedItem = this.UnselectedPresetList.FirstOrDefault();
            this.lstSelectedPreset.SelectedItem = this.SelectedPresetList.FirstOrDefault();
        }


        /// <summary>
        /// プリセットを読み込む
        /// </summary>
        private bool ImportPreset()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "SQL file(*.sql)|*.sql";
            dlg.DefaultExt = "sql";

            var filePath = string.Empty;
            // ShowDialog returns a nullable bool; null and false are both treated as a cancel.
            if (dlg.ShowDialog() ?? false)
            {
                filePath = dlg.FileName;
            }
            else
            {
                return false;
            }

            var reader = new OCPresetReader(filePath);
            bool result;
            try
            {
                // A false result and a thrown exception both end in the same error message box and
                // a false return; only the exception is logged.
                result = reader.Load();
                if(!result)
                {
                    MessageBox.Show(Properties.Resources.Str_Guide_Error, Properties.Resources.Str_Msg_Confirm, MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.OutputLog(LogLevel.Error, "Failed to import preset.");
                Log.OutputLog(LogLevel.Error, ex);
                // 読み込みに失敗
                MessageBox.Show(Properties.Resources.Str_Guide_Error, Properties.Resources.Str_Msg_Confirm, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Reached only after a successful load, so a failure leaves the previous presets and
            // step unchanged.
            this.allPresetList = reader.Presets;
            this.CorrectionStep = reader.CorrectionStep;

            return true;
        }

        /// <summary>
        /// プリセットリストに追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRegist(object sender, RoutedEventArgs e)
        {
            var newItem = this.lstUnselectedPreset.SelectedItem as PresetInfo;
            if (newItem == null)
            {
                return;
            }
            // This duplicate check compares references, not PresetId, so it catches re-adding the
            // same PresetInfo instance.
            var flg = this.SelectedPresetList.Any(o => o == newItem);
            if (!flg)
            {
                this.SelectedPresetList.Add(newItem);
                // Add changes the collection's contents without reassigning the property, so the
                // change callback does not run and the rebuild has to be called here.
                this.UpdateUnselectedPresetList();
            }
        }

        /// <summary>
        /// プリセットリストから削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUnregist(object sender, RoutedEventArgs e)
        {
            var item = this.lstSelectedPreset.SelectedItem as PresetInfo;
            if (item == null)
            {
                return;
            }
            this.SelectedPresetList.Remove(item);
            // After removal the preset's PresetId is no longer selected, so the rebuild returns it
            // to the unselected list.
            this.UpdateUnselectedPresetList();
        }


        /// <summary>
        /// 確定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCommit(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }
    }
}
