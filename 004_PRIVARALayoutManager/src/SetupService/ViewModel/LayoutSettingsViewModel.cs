/*
 * Backs the layout list settings screen. LayoutSettingsViewModel mirrors the configuration's
 * layout list with one LayoutItemViewModel per entry. It applies every add, remove and move to
 * both lists, so their indexes keep matching. Any such change, or any item property change, sets
 * IsModified. Selection goes through a MultiSelectCollectionView, and each change to its selection
 * refreshes whether the add, remove and move commands can run. LayoutItemViewModel reads a layout
 * file to get its rows, columns and justification, renders a thumbnail, and writes edits back into
 * its LayoutInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Media;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;
using System.Collections.Specialized;
using System.Windows;
using System.IO;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    class LayoutSettingsViewModel : BindableBase
    {
        #region INTERNAL PROPERTY

        private SetupModel Model { get; set; }

        /// <summary>
        /// The model's own list, kept in step with LayoutList item for item. MoveCurrentItem uses
        /// one index for both lists and relies on this.
        /// </summary>
        private LayoutList List { get { return Model.Config.LayoutList; } }
        
        #endregion

        /// <summary>
        /// Leaves Model, LayoutList and LayoutView null, so no command or list method works on an
        /// instance built this way.
        /// </summary>
        public LayoutSettingsViewModel()
        {
        }

        public LayoutSettingsViewModel(SetupModel model)
        {
            this.Model = model;

            // The collection must exist before the view that wraps it. The selection handler is
            // attached before the list is filled and the first item selected.
            LayoutList = new ObservableCollection<LayoutItemViewModel>();
            LayoutView = new MultiSelectCollectionView<LayoutItemViewModel>(LayoutList);
            LayoutView.SelectedItems.CollectionChanged += (_, __) => { UpdateCommandState(); };

            // Each item sets its properties in its constructor before it is added and hooked, so
            // loading the list does not set IsModified.
            UpdateLayoutList();

            var selected = LayoutList.FirstOrDefault();
            if (selected != null)
                LayoutView.SelectItem(selected);
        }

        #region BINDED PROPERTY

        // IsModified 
        private bool isModified;
        public bool IsModified
        {
            get { return isModified; }
            set { SetProperty(ref isModified, value, "IsModified"); }
        }
        
        // LayoutList 
        private ObservableCollection<LayoutItemViewModel> layoutList;
        public ObservableCollection<LayoutItemViewModel> LayoutList
        {
            get { return layoutList; }
            set 
            {
                if (layoutList != value) {
                    if (layoutList != null) {
                        LayoutList.CollectionChanged -= LayoutList_CollectionChanged;
                        foreach (INotifyPropertyChanged element in layoutList)
                            element.PropertyChanged -= ContainedElementChanged;
                    }
                    layoutList = value;
                    OnPropertyChanged("LayoutList");
                    if (layoutList != null) {
                        LayoutList.CollectionChanged += LayoutList_CollectionChanged;
                        foreach (INotifyPropertyChanged element in layoutList)
                            element.PropertyChanged += ContainedElementChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Only moves handlers between items. The commands set IsModified themselves.
        /// </summary>
        private void LayoutList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (INotifyPropertyChanged item in e.OldItems)
                    item.PropertyChanged -= ContainedElementChanged;
            if (e.NewItems != null)
                foreach (INotifyPropertyChanged item in e.NewItems)
                    item.PropertyChanged += ContainedElementChanged;
        }

        private void ContainedElementChanged(object sender, PropertyChangedEventArgs e)
        {
            IsModified = true;
        }

        public MultiSelectCollectionView<LayoutItemViewModel> LayoutView { get; set; }

        private void UpdateCommandState()
        {
            MoveCurrentItemCommand.RaiseCanExecuteChanged();
            AddLayoutCommand.RaiseCanExecuteChanged();
            RemoveLayoutCommand.RaiseCanExecuteChanged();
        }

        private void UpdateLayoutList()
        {
            LayoutList.Clear();
            
            foreach (var layout in List) {
                var item = new LayoutItemViewModel(Model, layout);
                LayoutList.Add(item);
            }
        }
        
        private RelayCommand addLayoutCommand;
        public RelayCommand AddLayoutCommand
        {
            // Adding is enabled while there are fewer than 30 layouts.
            get { return addLayoutCommand ?? (addLayoutCommand = new RelayCommand(AddLayout, () => LayoutList.Count < 30)); }
        }

        private void AddLayout()
        {
            // The file name is the current time down to hundredths of a second, 16 digits, giving
            // a path such as "layout/<16 digits>.maml".
            string format = DateTime.Now.ToString("yyyyMMddHHmmssff");
            string dir = "layout/";
            string path = string.Format("{0}{1}.maml", dir, format);
            // EditedPieces is stored as {columns, rows}. If no file exists at the resolved path,
            // the item constructor's defaults run OnPiecesChanged and replace it with {1, 1}.
            var newLayout = new LayoutInfo() { Name = "New", EditedPieces = new int [] { 2, 1 }, Path = path };
            // The model is updated before the view list, so both lists get the new layout at the
            // same last index.
            List.Add(newLayout);

            var newItem = new LayoutItemViewModel(Model, newLayout);
            LayoutList.Add(newItem);

            LayoutView.SelectItem(LayoutList.LastOrDefault());

            IsModified = true;
        }

        private RelayCommand removeLayoutCommand;
        public RelayCommand RemoveLayoutCommand
        {
            get { return removeLayoutCommand ?? (removeLayoutCommand = new RelayCommand(RemoveLayout, CanRemoveLayout)); }
        }

        private void RemoveLayout()
        {
           // Confirmation comes before the selection check. Answering anything but Yes leaves both
           // lists untouched.
           MessageBoxResult result = MessageBox.Show(Properties.Resources.Str_Msg_Delete,
                                    Properties.Resources.Str_Msg_Confirm,
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Question,
                                    MessageBoxResult.No);

            if (result != MessageBoxResult.Yes)
                return;

            var selected = LayoutView.SelectedItems;
            if (selected.Count == 0)
                return;

            // The current position is saved before removal, so a nearby item can be selected
            // afterwards.
            int selectedIndex = LayoutView.CurrentPosition;
            // A copy is iterated, so the loop doesn't depend on SelectedItems staying unchanged
            // while items are removed.
            foreach (var selectedItem  in selected.ToList()) {
                List.Remove(selectedItem.GetLayout());
                LayoutView.Remove(selectedItem);
            }

            // Example: the current position is 3 and two of four items are removed. Max gives 2,
            // then Min clamps to count 2 − 1 = 1. An emptied list gives Min(0, −1) = −1.
            int selectIndex = Math.Max(selectedIndex - 1, 0); // min index : 0
            selectIndex = Math.Min(selectIndex, LayoutList.Count - 1); // max index : count - 1
            LayoutView.MoveCurrentToPosition(selectIndex);

            IsModified = true;
        }

        private bool CanRemoveLayout()
        {
            return LayoutView.SelectedItems.Count != 0;
        }

        private RelayCommand<int> moveCurrentItemCommand;
        public RelayCommand<int> MoveCurrentItemCommand
        {
            get { return moveCurrentItemCommand ?? (moveCurrentItemCommand = new RelayCommand<int>(MoveCurrentItem, CanMoveCurrentItem)); }
        }

        /// <summary>
        /// Parameter −1 moves the selected layout up one place and +1 moves it down. Example: at
        /// index 2, parameter −1 removes the item from both lists and inserts it at index 1 in
        /// both.
        /// </summary>
        private void MoveCurrentItem(int parameter)
        {
            var selected = LayoutView.SelectedItems.FirstOrDefault();
            if (selected == null)
                return;

            var layoutInfo = selected.GetLayout();
            int index = LayoutView.IndexOf(selected);

            List.Remove(layoutInfo);
            LayoutList.Remove(selected);

            List.Insert(index + parameter, layoutInfo);
            LayoutList.Insert(index + parameter, selected);

            // The moved item is found again by reference and reselected, so it stays the selection
            // after the remove and insert.
            LayoutView.SelectItem(LayoutList.FirstOrDefault(o => object.ReferenceEquals(o, selected)));

            IsModified = true;
        }

        /// <summary>
        /// Enabled only when exactly one item is selected and, for −1 or +1, it isn't already first
        /// or last.
        /// </summary>
        private bool CanMoveCurrentItem(int parameter)
        {
            var selected = LayoutView.SelectedItems;
            if (selected.Count != 1)
                return false;
            var one = selected.FirstOrDefault();
            if (parameter == -1 && LayoutList.FirstOrDefault() == one)
                return false;
            if (parameter == 1 && LayoutList.LastOrDefault() == one)
                return false;
            return true;
        }

        #endregion

    }

    /// <summary>
    /// Wraps one LayoutInfo. Changing rows, columns or justification re-renders the thumbnail and
    /// records in EditedPieces whether the grid differs from the one loaded from the file.
    /// </summary>
    class LayoutItemViewModel : BindableBase
    {
        #region INTERNAL PROPERTY

        private SetupModel Model { get; set; }
        private LayoutInfo LayoutInfo { get; set; }
        
        #endregion

        #region BINDED PROPERTY

        // Thumbnail
        private ImageSource thumbnail;
        public ImageSource Thumbnail
        {
            get { return thumbnail; }
            set { SetProperty(ref thumbnail, value, "Thumbnail"); }
        }

        /// <summary>
        /// The original values hold what was read from the file or set as defaults. OnPiecesChanged
        /// compares against them to tell whether anything was edited.
        /// </summary>
        private int originalRow;
        private int rowCount;
        public int RowCount
        {
            get { return rowCount; }
            set 
            {
                SetProperty(ref rowCount, value, "RowCount");
                OnPiecesChanged();
            }
        }

        private int originalColumn;
        private int columnCount;
        public int ColumnCount
        {
            get { return columnCount; }
            set 
            {
                SetProperty(ref columnCount, value, "ColumnCount");
                OnPiecesChanged();
            }
        }

        /// <summary>
        /// Every grid setter calls this. EditedPieces becomes null when rows, columns and
        /// justification all match the originals, and {columns, rows} otherwise. Example: with an
        /// original 2 rows by 3 columns, setting 4 columns stores {4, 2}, and setting 3 again
        /// stores null.
        /// </summary>
        private void OnPiecesChanged()
        {
            int rows = RowCount;
            int columns = ColumnCount;
            // Uses the current property values, so during construction it renders the partly set
            // grid, for example rows set while columns are still 0.
            var layout = new LayoutCreator() { Columns = columns, Rows = rows, IsJustification = IsJustification };
            layout.Generate();
            Thumbnail = layout.Render();

            // Justification is written to the model on every call, even when it hasn't changed.
            LayoutInfo.IsJustification = IsJustification;
            if (RowCount == originalRow && ColumnCount == originalColumn && IsJustification == originalJustification)
                LayoutInfo.EditedPieces = null;
            else
                LayoutInfo.EditedPieces = new int[] { columns, rows };
        }

        public string LayoutPath
        {
            get { return LayoutInfo.Path; }
            set { LayoutInfo.Path = value; OnPropertyChanged("LayoutPath"); }
        }

        public string LayoutName
        {
            get { return LayoutInfo.Name; }
            set { LayoutInfo.Name = value; OnPropertyChanged("LayoutName"); }
        }

        private bool originalJustification;
        private bool isJustification;
        public bool IsJustification
        {
            get { return isJustification; }
            set {
                SetProperty(ref isJustification, value, "IsJustification");
                OnPiecesChanged();
            }
        }

        public bool IsEmbeded
        {
            get { return LayoutInfo.IsEmbeded; }
        }

        #endregion

        public LayoutItemViewModel(SetupModel model, LayoutInfo info)
        {
            this.Model = model;
            LayoutInfo = info;

            var layout = new FenriDex.Layout() { PageWidth = 152, PageHeight = 102 };
            var path = model.StorageAdapter.SelectLayoutFilePath(info);
            if (File.Exists(path)) {
                layout.LoadLayout(path);
                // Each chained assignment sets the original before the setter runs, so every
                // intermediate comparison matches and EditedPieces ends null after loading.
                originalJustification = LayoutCreator.GetJustificationInfo(layout.OriginalLayout);
                IsJustification = originalJustification;
                RowCount = originalRow = LayoutCreator.GetRowInfo(layout.OriginalLayout);
                ColumnCount = originalColumn = LayoutCreator.GetColumnInfo(layout.OriginalLayout);
            } else {
                // With originals at 0 and counts at 1, the values differ, so EditedPieces ends as
                // {1, 1}.
                originalRow = originalColumn = 0;
                RowCount = 1;
                ColumnCount = 1;
                IsJustification = false;
            }
        }

        /// <summary>
        /// Returns the wrapped instance, which the settings view model removes from and reinserts
        /// into the model's list.
        /// </summary>
        public LayoutInfo GetLayout()
        {
            return LayoutInfo;
        }
    }
}
