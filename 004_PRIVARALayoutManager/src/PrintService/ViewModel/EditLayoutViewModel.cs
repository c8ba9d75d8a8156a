/*
 * Drives the layout step of the print flow. The user picks a paper preset, a layout template (or
 * none) and an orientation, and sees page one as a preview. The user then generates every page
 * into the shared model's LayoutDataList. Choosing a preset rebuilds the template list at that
 * preset's size, which selects the first entry and refreshes the preview; toggling rotation also
 * refreshes it and saves the flag to app settings. Regist fills the model, which enables Next,
 * while Prev clears it after confirmation and goes back to frame editing.
 */
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;
using PRIVARA.LayoutManager.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    class EditLayoutViewModel : PrintServiceViewModelBase
    {
        public EditLayoutViewModel(ServiceModel model) : base(model)
        {
            // Both lists wrap the model's own collections, so pages that Regist adds to
            // model.LayoutDataList show up here at once.
            RegistedFrameList = new ReadOnlyObservableCollection<FrameData>(this.model.FrameDataList);
            RegistedLayoutList = new ReadOnlyObservableCollection<LayoutData>(this.model.LayoutDataList);

            PresetList = this.model.GetPresetList();
            // LayoutList must exist before SelectedPreset is assigned below, because that setter
            // runs LoadLayouts, which clears and refills this collection.
            LayoutList = new ObservableCollection<LayoutListItemViewModel>();

            // 初期化
            SelectedPreset = PresetList.FirstOrDefault();
            // The list is rebuilt from scratch on each call, so running it again after the
            // setter's call leaves the same result.
            LoadLayouts();

            var settings = Model.AppInstanceSettings.Instance;
            // Restores rotation from app-wide settings; the setter writes the same value back and
            // rebuilds the preview.
            IsRotateLayout = settings.IsRotateLayout;
        }

        private ReadOnlyObservableCollection<FrameData> registedFrameList;
        /// <summary>
        /// 登録された写真リスト
        /// </summary>
        public ReadOnlyObservableCollection<FrameData> RegistedFrameList
        {
            get { return registedFrameList; }
            set { this.SetProperty(ref registedFrameList, value); }
        }

        private ReadOnlyObservableCollection<LayoutData> registedLayoutList;
        /// <summary>
        /// 登録されたレイアウトリスト
        /// </summary>
        public ReadOnlyObservableCollection<LayoutData> RegistedLayoutList
        {
            get { return registedLayoutList; }
            set { this.SetProperty(ref registedLayoutList, value); }
        }

        private PresetList presetList;
        public PresetList PresetList
        {
            get { return presetList; }
            set { this.SetProperty(ref presetList, value); }
        }

        private PresetInfo selectedPreset;
        public PresetInfo SelectedPreset
        {
            get { return selectedPreset; }
            set
            {
                this.SetProperty(ref selectedPreset, value);
                OnSelectedPresetChanged();
            }
        }

        /// <summary>
        /// Always landscape: the longer side becomes Width. For example, a converted 210 by 297
        /// preset is returned as 297 by 210. It reads SelectedPreset without a null check, so a
        /// preset must be selected.
        /// </summary>
        public Size SelectedPresetSize
        {
            get
            {
                var width = SelectedPreset.Width.MicroMmToMm();
                var height = SelectedPreset.Length.MicroMmToMm();
                var size = new Size(width, height);
                if (width < height)
                {
                    size = new Size(height, width);
                }
                return size;
            }
        }


        private void OnSelectedPresetChanged()
        {
            LoadLayouts();
        }

        private ObservableCollection<LayoutListItemViewModel> layoutList;
        public ObservableCollection<LayoutListItemViewModel> LayoutList
        {
            get { return layoutList; }
            set { this.SetProperty(ref layoutList, value); }
        }

        private LayoutListItemViewModel selectedLayout;
        public LayoutListItemViewModel SelectedLayout
        {
            get { return selectedLayout; }
            set
            {
                this.SetProperty(ref selectedLayout, value);
                OnSelectedLayoutChanged();
            }
        }

        private void OnSelectedLayoutChanged()
        {
            UpdatePreview();
        }

        /// <summary>
        /// Page count and preview are both derived from the frames after each one is repeated
        /// Copies times. With no frames it returns early, so the previous preview and page count
        /// stay as they were.
        /// </summary>
        private void UpdatePreview()
        {
            var frameList = new List<FrameData>();
            foreach (var data in this.RegistedFrameList)
            {
                // The same FrameData instance is added once per copy, so a frame with Copies 3
                // appears three times; Copies of 0 or less adds nothing.
                for(var i = 0; i < data.Copies; i++)
                {
                    frameList.Add(data);
                }
            }

            if(frameList.Count == 0)
            {
                return;
            }

            // A null Layout is the layoutless entry, which gives one page per frame copy.
            if(this.SelectedLayout.Layout == null)
            {
                TotalPageCount = frameList.Count();
                PreviewLayout = CreatePlaneLayoutData(frameList.FirstOrDefault());
            }
            else
            {
                var frameCount = this.SelectedLayout.Layout.GetFrameCount();
                // Pages round up: 7 frame copies in a 4-frame template give Ceiling(7 / 4.0) = 2
                // pages.
                TotalPageCount = (int)Math.Ceiling((frameList.Count() / (double)frameCount));
                var buffers = frameList.Buffer(this.SelectedLayout.Layout.GetFrameCount());
                // Previews the first group from Buffer, matching the first page that Regist would
                // generate.
                PreviewLayout = CreateLayoutData(buffers.FirstOrDefault());
            }
        }

        private LayoutData previewLayout;
        public LayoutData PreviewLayout
        {
            get { return previewLayout; }
            set { this.SetProperty(ref previewLayout, value); }
        }

        private int totalPageCount;
        public int TotalPageCount
        {
            get { return totalPageCount; }
            set { this.SetProperty(ref totalPageCount, value); }
        }

        private bool isRotateLayout;
        public bool IsRotateLayout
        {
            get { return isRotateLayout; }
            set
            {
                // Persisting to the shared settings lets the next instance of this view model
                // start with the same orientation.
                this.SetProperty(ref isRotateLayout, value);
                var settings = Model.AppInstanceSettings.Instance;
                settings.IsRotateLayout = value;
                UpdatePreview();
            }
        }





        /// <summary>
        /// Rebuilds the template choices for the current preset. The layoutless entry always comes
        /// first and is the one selected at the end, which triggers UpdatePreview.
        /// </summary>
        private void LoadLayouts()
        {
            this.LayoutList.Clear();
            var size = this.SelectedPresetSize;
            // Despite its name, this holds every stored layout entry from the model, not the
            // current selection.
            var selectedLayout = this.model.GetLayoutList();

            // レイアウトレス（にする）
            var title = Resources.Str_Layout_Layoutless;
            this.LayoutList.Add(new LayoutListItemViewModel { Layout = null, Name = title});

            foreach (var info in selectedLayout)
            {
                // Each template is loaded at the landscape preset size, so frame positions match
                // the page size used by CreateLayoutData.
                var layout = new FenriDex.Layout {PageWidth = size.Width, PageHeight = size.Height };
                var path = model.StorageAdapter.SelectLayoutFilePath(info);
                layout.LoadLayout(path);
                // A template whose OriginalLayout stayed null after LoadLayout is left out of the
                // list.
                if(layout.OriginalLayout != null)
                {
                    this.LayoutList.Add(new LayoutListItemViewModel { Layout = layout , Name = info.Name});
                }
            }

            // レイアウトを選択状態にしておく
            SelectedLayout = this.LayoutList.FirstOrDefault();
        }



        private RelayCommand rotateLayoutCommand;
        public RelayCommand RotateLayoutCommand
        {
            // Created lazily on first access, and the same instance is returned afterwards.
            get { return rotateLayoutCommand ?? (rotateLayoutCommand = new RelayCommand(RotateLayout)); }
        }

        private void RotateLayout()
        {
            IsRotateLayout = !IsRotateLayout;
        }

        private RelayCommand nextCommand;
        public RelayCommand NextCommand
        {
            get
            {
                // Next is enabled only after pages exist in the model; Regist calls
                // RaiseCanExecuteChanged so the button updates.
                return nextCommand ?? (nextCommand = new RelayCommand(
                    Next
                    , () => { return RegistedLayoutList.Count() != 0; }
                    ));
            }
        }

        private void Next()
        {
            Navigate(new OrderPreviewViewModel(model));
        }

        private RelayCommand prevCommand;
        public RelayCommand PrevCommand
        {
            get { return prevCommand ?? (prevCommand = new RelayCommand(Prev)); }
        }

        /// <summary>
        /// Going back discards every generated page, but only after the user confirms with OK.
        /// </summary>
        private void Prev()
        {
            var result = MessageBox.Show(Resources.Str_Msg_DestroyLayout, Resources.Str_Msg_Confirm, MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if(result != MessageBoxResult.OK)
            {
                return;
            }

            this.model.LayoutDataList.Clear();
            Navigate(new EditFrameViewModel(model));
        }

        private RelayCommand registCommand;
        /// <summary>
        /// レイアウトを生成してリスト表示します。
        /// </summary>
        public RelayCommand RegistCommand
        {
            // Generation is allowed only after the preview has computed at least one page.
            get { return registCommand ?? (registCommand = new RelayCommand(Regist, () => { return TotalPageCount > 0; })); }
        }
        
        /// <summary>
        /// Builds every page into the model. It refuses above 3000 pages and asks before
        /// overwriting existing pages. The wait cursor is reset in finally even if building throws.
        /// </summary>
        private async void Regist()
        {
            // TotalPageCount comes from the last UpdatePreview; 3000 pages is accepted and 3001 is
            // refused with a message.
            if(this.TotalPageCount > 3000)
            {
                var message = string.Format(Resources.Str_Msg_GenerateLayoutWarn, 3000);
                MessageBox.Show(message, Resources.Str_Msg_Confirm, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if(this.model.LayoutDataList.Count != 0)
            {
                var message = Resources.Str_Msg_RegenerateLayout;
                var result = MessageBox.Show(message, Resources.Str_Msg_Confirm, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if(result != MessageBoxResult.OK)
                {
                    return;
                }
            }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The short await yields to the dispatcher so the wait cursor can appear before
                // the synchronous build.
                await Task.Delay(10);
                this.model.LayoutDataList.Clear();

                var frameList = new List<FrameData>();
                foreach (var data in this.RegistedFrameList)
                {
                    for (var i = 0; i < data.Copies; i++)
                    {
                        frameList.Add(data);
                    }
                }

                if (this.SelectedLayout.Layout == null)
                {
                    foreach (var frame in frameList)
                    {
                        this.model.LayoutDataList.Add(CreatePlaneLayoutData(frame));
                    }
                }
                else
                {
                    var frameCount = this.SelectedLayout.Layout.GetFrameCount();
                    // Same grouping as the preview: 7 frame copies with a 4-frame template give
                    // pages of 4 and 3 frames.
                    var buffers = frameList.Buffer(frameCount);
                    foreach (var frames in buffers)
                    {
                        this.model.LayoutDataList.Add(CreateLayoutData(frames));
                    }
                }
                await Task.Delay(10);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
            // Runs after the cursor is restored, so Next re-checks whether LayoutDataList now has
            // pages.
            NextCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Builds one template page at the landscape preset size. Setting IsRotated writes to the
        /// shared FrameData instance, so every copy of that frame gets the current orientation.
        /// </summary>
        private LayoutData CreateLayoutData(IEnumerable<FrameData> frames, int copies = 1)
        {
            var size = this.SelectedPresetSize;
            var data = new LayoutData
            {
                Copies = copies,
                FrameDataList = new ObservableCollection<FrameData>(),
                LayoutPath = this.SelectedLayout.Layout.LayoutFile,
                Width = size.Width,
                Height = size.Height,
                PresetIndex = SelectedPreset.PresetId
            };

            var numFrames = frames.Count();
            for (var i = 0; i < numFrames; ++i)
            {
                var frame = frames.ElementAt(i);
                frame.IsRotated = this.IsRotateLayout;
                data.FrameDataList.Add(frame);
            }
            return data;
        }

        /// <summary>
        /// A layoutless page holds a single frame with no template file; its Width and Height are
        /// NaN instead of a preset size.
        /// </summary>
        private LayoutData CreatePlaneLayoutData(FrameData frame, int copies = 1)
        {
            var data = new LayoutData
            {
                Copies = copies,
                FrameDataList = new ObservableCollection<FrameData>(),
                LayoutPath = null,
                Width = double.NaN,
                Height = double.NaN,
                PresetIndex = SelectedPreset.PresetId
            };
            frame.IsRotated = IsRotateLayout;
            data.FrameDataList.Add(frame);
            return data;
        }


    }
}
