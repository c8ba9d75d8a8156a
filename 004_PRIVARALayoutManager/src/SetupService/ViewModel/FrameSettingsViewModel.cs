/*
 * Drives the frame settings screen. It builds one FrameItemViewModel per entry in Config.FrameList
 * and exposes them through a multi-select collection view that can be filtered by category.
 * Selection changes create a FrameItemDetailViewModel over every selected frame. The add, remove
 * and move commands each change Config.FrameList (directly or through the model) and then call
 * Update, which rebuilds all item and category view models. For that reason, frames are found
 * again by FrameInfo reference rather than by view model. IsModified is set by item Modified
 * events, by detail Modified events and by each command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;
using Res = PRIVARA.LayoutManager.Properties.Resources;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    /// <summary>
    /// 枠設定ビューのビューモデルクラス
    /// </summary>
    class FrameSettingsViewModel : BindableBase
    {
        #region member variables
        private bool isModified;
        private SetupModel Model { get; set; }
        private Config Config { get; set; }
        private ObservableCollection<FrameItemViewModel> frameList;
        private MultiSelectCollectionView<FrameItemViewModel> frameListView;
        private ObservableCollection<CategoryItemViewModel> categoryList;
        private CategoryItemViewModel selectedCategory;
        private FrameItemDetailViewModel detailVM;
        private RelayCommand<string> addFrameCommand;
        private RelayCommand removeFrameCommand;
        private RelayCommand<int> moveCurrentItemCommand;
        #endregion // member variables

        /// <summary>
        /// 編集フラグ
        /// </summary>
        public bool IsModified
        {
            get { return this.isModified; }
            set { SetProperty(ref this.isModified, value); }
        }

        /// <summary>
        /// 枠一覧
        /// </summary>
        public ObservableCollection<FrameItemViewModel> FrameList
        {
            // Moves both the CollectionChanged handler and every item's Modified subscription from
            // the old collection to the new one, so only items in the current list can set
            // IsModified.
            get { return this.frameList; }
            set
            {
                if (this.frameList != value)
                {
                    if (this.frameList != null)
                    {
                        this.FrameList.CollectionChanged -= FrameList_CollectionChanged;
                        foreach (var element in this.frameList)
                        {
                            element.Modified -= element_Modified;
                        }
                    }
                    this.frameList = value;
                    OnPropertyChanged("FrameList");
                    if (this.frameList != null)
                    {
                        this.FrameList.CollectionChanged += FrameList_CollectionChanged;
                        foreach (var element in this.frameList)
                        {
                            element.Modified += element_Modified;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps item subscriptions in step on add and remove notifications, using the OldItems and
        /// NewItems the event carries.
        /// </summary>
        private void FrameList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (FrameItemViewModel element in e.OldItems)
                {
                    element.Modified -= element_Modified;
                }
            }
            if (e.NewItems != null)
            {
                foreach (FrameItemViewModel element in e.NewItems)
                {
                    element.Modified += element_Modified;
                }
            }
        }

        /// <summary>
        /// Any item's Modified, such as a FrameName edit, marks the whole screen as edited.
        /// </summary>
        private void element_Modified(object sender, EventArgs e)
        {
            this.IsModified = true;
        }

        /// <summary>
        /// 枠一覧ビュー
        /// </summary>
        public MultiSelectCollectionView<FrameItemViewModel> FrameListView
        {
            get { return this.frameListView; }
            set { SetProperty(ref this.frameListView, value); }
        }

        /// <summary>
        /// Runs on every change to the selected items. A non-empty selection gets a fresh detail
        /// view model covering all selected frames, using the first one's thumbnail. An empty
        /// selection clears the details. Commands are then re-queried because their CanExecute
        /// checks read the selection.
        /// </summary>
        private void OnSelectedFrameChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var selItems = this.FrameListView.SelectedItems;
            if (selItems != null && 0 < selItems.Count) 
            {
                var detailVM = new FrameItemDetailViewModel(Model, selItems.Select(o => o.GetFrame()))
                {
                    Thumbnail = selItems.First().Thumbnail,    // サムネイルは枠プレビューする可能性があるため
                };
                this.DetailVM = detailVM;
            }
            else 
            {
                this.DetailVM = null;
            }
            this.UpdateCommandState();
        }

        /// <summary>
        /// Makes bound controls call CanExecute again on all three commands.
        /// </summary>
        private void UpdateCommandState()
        {
            this.MoveCurrentItemCommand.RaiseCanExecuteChanged();
            this.AddFrameCommand.RaiseCanExecuteChanged();
            this.RemoveFrameCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// カテゴリ一覧
        /// </summary>
        public ObservableCollection<CategoryItemViewModel> CategoryList
        {
            get { return this.categoryList; }
            set { SetProperty(ref this.categoryList, value); }
        }

        /// <summary>
        /// 選択中のカテゴリ
        /// </summary>
        public CategoryItemViewModel SelectedCategory
        {
            get { return this.selectedCategory; }
            // Re-applies filtering even when the same category is assigned again, because Update
            // relies on this after rebuilding the frame list.
            set 
            {
                SetProperty(ref this.selectedCategory, value);
                OnSelectedCategoryChanged();
            }
        }

        /// <summary>
        /// The entry whose model is null is the one UpdateCategoryList appends last. Selecting it
        /// clears the filter so every frame shows.
        /// </summary>
        private void OnSelectedCategoryChanged()
        {
            var category = this.SelectedCategory;
            // 登録枠フィルタリング
            if (category != null && category.GetModel() != null)
            {
                this.FrameListView.Filter = this.FilterByCategoryName;
            }
            else 
            {
                this.FrameListView.Filter = null;
            }
            var shapeFrameListView = this.FrameListView as ICollectionViewLiveShaping;
            // When the view supports live shaping, items are re-filtered as they raise change
            // notification for CategoryIndexList.
            if (shapeFrameListView != null && shapeFrameListView.CanChangeLiveFiltering)
            {
                shapeFrameListView.LiveFilteringProperties.Add("CategoryIndexList");
                shapeFrameListView.IsLiveFiltering = true;
            }
            FrameListView.MoveCurrentToFirst();
        }

        /// <summary>
        /// Installed only while a category with a real model is selected. For example, with
        /// selected id 2, an item with ids [1, 2] stays visible and one with [3] is hidden.
        /// </summary>
        private bool FilterByCategoryName(object item)
        {
            var itemVM = item as FrameItemViewModel;
            return itemVM.CategoryIndexList.Any(o => o == this.SelectedCategory.CategoryId);
        }

        /// <summary>
        /// フレーム詳細ビューモデル
        /// </summary>
        public FrameItemDetailViewModel DetailVM
        {
            get { return this.detailVM; }
            // Moves the Modified subscription from the old detail view model to the new one, so
            // edits made in a detail that has been replaced are no longer observed.
            set 
            {
                if (this.detailVM != null)
                {
                    this.detailVM.Modified -= this.detailVM_Modified;
                }

                SetProperty(ref this.detailVM, value);

                if (this.detailVM != null)
                {
                    this.detailVM.Modified += detailVM_Modified;
                }
            }
        }

        /// <summary>
        /// Detail edits can change categories, so the category list is rebuilt and the filter
        /// re-run before the earlier selection is restored by FrameInfo reference.
        /// </summary>
        private void detailVM_Modified(object sender, EventArgs e)
        {
            var selectedFrames = FrameListView.SelectedItems.ToList();  // 選択状態を保存しておく
            UpdateCategoryList();
            FrameListView.Refresh();

            // 選択状態を復元（Addする。Refreshで選択状態を保持していなかったITEMを選択することがあるので、Clearはしない）
            var newSelectedFrames = this.FrameList.Where(o => selectedFrames.Any(i => i.GetFrame() == o.GetFrame()));
            FrameListView.SelectItems(newSelectedFrames);

            this.IsModified = true;
            this.UpdateCommandState();
        }

        /// <summary>
        /// デザインタイム用デフォルトコンストラクタ
        /// </summary>
        public FrameSettingsViewModel()
        {
        }

        /// <summary>
        /// ランタイム用コンストラクタ
        /// </summary>
        /// <param name="model"></param>
        public FrameSettingsViewModel(SetupModel model)
        {
            // The order matters here. The view must exist before Update, because setting
            // SelectedCategory dereferences FrameListView. The selection handler is attached
            // before SelectItem, so the first selection already builds DetailVM.
            this.Model = model;
            this.Config = model.Config;

            this.FrameList = new ObservableCollection<FrameItemViewModel>();
            this.FrameListView = new MultiSelectCollectionView<FrameItemViewModel>(this.FrameList);
            this.frameListView.SelectedItems.CollectionChanged += OnSelectedFrameChanged;

            this.Update();

            this.FrameListView.SelectItem(this.FrameList.FirstOrDefault());
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // The category's model is captured before UpdateCategoryList replaces every category
            // view model, so the same category can be found again by model reference afterwards.
            var currentCategory = this.SelectedCategory != null ? this.SelectedCategory.GetModel() : null;
            this.UpdateCategoryList();

            // 枠の一覧を作成する
            this.FrameList.Clear();
            // Creates a new item for each frame, which reloads each frame's layout file.
            foreach (var frameInfo in Config.FrameList) 
            {
                var itemVM = new FrameItemViewModel(this.Model, frameInfo);
                this.FrameList.Add(itemVM);
            }
  
            // カテゴリの同期を取る
            var item = this.CategoryList.FirstOrDefault(o => o.GetModel() == currentCategory) ?? this.CategoryList.LastOrDefault();
            this.SelectedCategory = item;
        }

        /// <summary>
        /// Creates a new collection each time, with one entry per configured category plus a final
        /// entry with a null model. That final entry is the one LastOrDefault picks elsewhere.
        /// </summary>
        private void UpdateCategoryList()
        {
            this.CategoryList = new ObservableCollection<CategoryItemViewModel>();
            foreach (var category in Config.CategoryList) 
            {
                this.CategoryList.Add(new CategoryItemViewModel(category));
            }
            this.CategoryList.Add(new CategoryItemViewModel(null));
        }

        public RelayCommand<string> AddFrameCommand
        {
            get
            {
                // Created lazily on first access. Adding is allowed while fewer than 300 frames
                // are listed: at 299 it is enabled, at 300 it is disabled.
                this.addFrameCommand = this.addFrameCommand
                    ?? new RelayCommand<string>(
                        AddFrame,
                        _ => this.FrameList.Count < 300
                    );
                return this.addFrameCommand;
            }
        }
        private void AddFrame(string parameter)
        {
            // The string parameter goes to the model unchanged. Update then rebuilds the lists
            // from the configuration.
            this.Model.AddFrame(parameter);
            this.Update();

            // 最後に追加したものを選択する
            var category = this.CategoryList.LastOrDefault();
            // Choosing the trailing null-model entry removes the filter, so the view's last
            // position covers the whole frame list.
            this.SelectedCategory = category;
            this.FrameListView.MoveCurrentToLast();
            this.IsModified = true;
        }

        public RelayCommand RemoveFrameCommand
        {
            get
            {
                this.removeFrameCommand = this.removeFrameCommand
                    ?? new RelayCommand(
                           RemoveFrame,
                           CanRemoveFrame
                       );
                return this.removeFrameCommand;
            }
        }
        /// <summary>
        /// 枠を削除する
        /// </summary>
        private void RemoveFrame()
        {
            // The dialog defaults to No, so only an explicit Yes deletes anything.
            var result = MessageBox.Show(Res.Str_Msg_Delete, Res.Str_Msg_Confirm, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }
            // 選択中で一番上のアイテムを保存する
            var index = this.FrameListView.CurrentPosition;
            // Frames are removed from the configuration by FrameInfo reference, covering every
            // selected item and not only the current one.
            var removed = this.FrameListView.SelectedItems.Select(o => o.GetFrame());
            foreach (var frame in removed)
            {
                Config.FrameList.Remove(frame);
            }
            this.Update();

            // 削除して一つ上のアイテムを選択状態にする
            index = Math.Max((index - 1), 0);
            index = Math.Min(index, this.FrameList.Count - 1);
            this.FrameListView.MoveCurrentToPosition(index);
            this.IsModified = true;
        }
        /// <summary>
        /// 枠を削除することでるか
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveFrame()
        {
            // Removal needs at least one selected frame and no embedded frame among them. A
            // selection of three that includes one embedded frame disables the command.
            var selectedItems = this.FrameListView.SelectedItems;
            if (selectedItems.Count < 1)
            {
                return false;
            }
            if (selectedItems.Any(o => o.IsEmbeded))
            {
                return false;
            }
            return true;
        }

        public RelayCommand<int> MoveCurrentItemCommand
        {
            get
            {
                this.moveCurrentItemCommand = this.moveCurrentItemCommand
                    ?? new RelayCommand<int>(
                        MoveCurrentItem,
                        CanMoveCurrentItem
                    );
                return this.moveCurrentItemCommand;
            }
        }
        /// <summary>
        /// 選択アイテムを移動する
        /// </summary>
        /// <param name="parameter"></param>
        private void MoveCurrentItem(int parameter)
        {
            var selectedItems = this.FrameListView.SelectedItems;
            if (selectedItems.Count != 1)
            {
                return;
            }
            // 選択しているのは一つだけで、現在選択されているアイテムと移動先のアイテムを保存する
            var selected = selectedItems.First().GetFrame();
            var index = this.FrameListView.CurrentPosition;
            // CanMoveCurrentItem allows moves only while no category filter is active. View
            // positions then follow Config.FrameList order as built in Update, so the target row
            // maps to a config entry.
            var itemVM = this.FrameListView.GetItemAt(index + parameter) as FrameItemViewModel;   // 移動先は選択できる前提
            var destination = itemVM.GetFrame();

            // 移動する
            var frameList = Config.FrameList;
            // Taking destIndex before removal makes both directions work. For [A, B, C], moving B
            // by +1: C is at 2, removing B gives [A, C], and inserting at 2 gives [A, C, B].
            // Moving B by -1: A is at 0, and the result is [B, A, C].
            var destIndex = frameList.IndexOf(destination); // remove前に
            frameList.Remove(selected);
            frameList.Insert(destIndex, selected);
            this.Update();

            // 移動したアイテムを選択状態にする
            var newItemVM = this.FrameList.FirstOrDefault(o => o.GetFrame() == selected);
            this.FrameListView.SelectItem(newItemVM);
            this.MoveCurrentItemCommand.RaiseCanExecuteChanged();

            this.IsModified = true;
        }
        /// <summary>
        /// 選択アイテムを移動可能か
        /// </summary>
        /// <returns></returns>
        private bool CanMoveCurrentItem(int parameter)
        {
            // Moving is disabled while a real category filter is active, because filtered
            // positions would not match the configuration order.
            var category = this.SelectedCategory;
            if (category != null && category.GetModel() != null) 
            {
                return false;
            }

            var selectedItems = this.FrameListView.SelectedItems;
            if (selectedItems.Count != 1 || this.FrameListView.CurrentPosition == -1)
            {
                return false;
            }
            // The target row must lie within the view. For example, with 5 rows, current row 4 and
            // offset +1, the target is 5 and the move is refused.
            var index = this.FrameListView.CurrentPosition + parameter;
            if (index < 0 || this.FrameListView.Count <= index)
            {
                return false;
            }
            return true;
        }
    }
}
