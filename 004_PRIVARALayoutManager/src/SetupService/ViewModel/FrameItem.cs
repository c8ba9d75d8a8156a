/*
 * Edits category membership for one or more frames at once. The detail view model turns each
 * configured category into a tri-state item: checked when every frame has the category, unchecked
 * when none has it, and indeterminate otherwise. A change to any item is written back into the
 * category list of every frame and raises Modified. Adding or removing a category changes the
 * configuration and then rebuilds the items. CategoryItemViewModel wraps a CategoryInfo and holds
 * its check state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    class FrameItemDetailViewModel : BindableBase
    {
        public event EventHandler Modified;

        #region INTERNAL PROPERTY

        private SetupModel Model { get; set; }
        private IEnumerable<FrameInfo> FrameInfo { get; set; }
        private CategoryList Categories { get; set; }
        /// <summary>
        /// True only when exactly one frame is being edited, since a single thumbnail can't stand
        /// for several frames.
        /// </summary>
        public bool ShowThumbnail {
            get {
                return FrameInfo.Count() == 1; 
            }
        }
        #endregion

        #region EVENT CONTROLER

        private void OnModified()
        {
            // Listeners get a null sender and null arguments, so they can only learn that
            // something changed.
            if (Modified != null)
                Modified(null, null);
        }

        #endregion

        public FrameItemDetailViewModel(SetupModel model,IEnumerable<FrameInfo> frames)
        {
            this.Model = model;
            FrameInfo = frames;

            Categories = model.Config.CategoryList;
            UpdateCategories();
        }

        private void UpdateCategories()
        {
            var categoryList = new ObservableCollection<CategoryItemViewModel>();
            foreach (CategoryInfo category in Categories)
            {
                // Example: frames A {1,2} and B {1} give category 1 true, category 2 null (A has
                // it, B doesn't) and category 3 false. With no frames, both checks are true and
                // the item is checked.
                var all_available = FrameInfo.All(o => o.Categories.Any(i => i == category.CategoryId));
                var all_unavailable = FrameInfo.All(o => o.Categories.All(i => i != category.CategoryId));
                bool? isChecked = all_available ? true : all_unavailable ? false : (bool?)null;
                categoryList.Add(new CategoryItemViewModel(category) { IsChecked = isChecked });
            }
            // Assigning through the setter moves the handlers from the old items to the new ones.
            CategoryList = categoryList;
        }

        #region BINDED PROPERTY

        // Thumbnail
        private ImageSource thumbnail;
        public ImageSource Thumbnail
        {
            get { return thumbnail; }
            set { SetProperty(ref thumbnail, value, "Thumbnail"); }
        }

        public string FrameName {
            get {
                // Shown when zero frames or several frames are edited.
                if (FrameInfo.Count() != 1)
                    return "***";
                return FrameInfo.First().Name;
            }
        }

        // SelectedCategory 
        private CategoryItemViewModel selectedCategory;
        public CategoryItemViewModel SelectedCategory
        {
            get { return selectedCategory; }
            set
            {
                SetProperty(ref selectedCategory, value, "SelectedCategory");
                // Remove is only enabled while a category is selected, so the command is told to
                // re-query.
                RemoveCategoryCommand.RaiseCanExecuteChanged();
            }
        }
        
        // CategoryList 
        private ObservableCollection<CategoryItemViewModel> categoryList;
        public ObservableCollection<CategoryItemViewModel> CategoryList
        {
            get { return categoryList; }
            set
            {
                if (categoryList != value) {
                    if (categoryList != null) {
                        // Handlers come off the old items first, so discarded items no longer
                        // write into the frames.
                        CategoryList.CollectionChanged -= CategoryList_CollectionChanged;
                        foreach (INotifyPropertyChanged element in categoryList)
                            element.PropertyChanged -= ContainedElementChanged;
                    }
                    categoryList = value;
                    OnPropertyChanged("CategoryList");
                    if (CategoryList != null) {
                        CategoryList.CollectionChanged += CategoryList_CollectionChanged;
                        foreach (INotifyPropertyChanged element in categoryList)
                            element.PropertyChanged += ContainedElementChanged;
                    }
                }
            }
        }

        private void CategoryList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (INotifyPropertyChanged item in e.OldItems)
                    item.PropertyChanged -= ContainedElementChanged;
            if (e.NewItems != null)
                foreach (INotifyPropertyChanged item in e.NewItems)
                    item.PropertyChanged += ContainedElementChanged;

            // Items added or removed by the view also trigger a write-back of the check states.
            UpdateFrameData();
        }

        /// <summary>
        /// Any property change on an item triggers a full write-back of every category, not just
        /// the one that changed, including a rename.
        /// </summary>
        private void ContainedElementChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateFrameData();
            OnModified();
        }

        private void UpdateFrameData()
        {
            foreach (var categoryItem in CategoryList) {

                // Indeterminate (null) items are skipped, so frames keep their own mixed
                // membership while other categories are edited.
                if (categoryItem.IsChecked == true) {
                    foreach (FrameInfo frame in FrameInfo) {
                        var exists_category = frame.Categories.Any(o => o == categoryItem.CategoryId);
                        // Checked only adds the id to frames that lack it, so no frame gets a
                        // duplicate id.
                        if (!exists_category)
                            frame.Categories.Add(categoryItem.CategoryId);
                    }
                } else if (categoryItem.IsChecked == false) {
                    foreach (FrameInfo frame in FrameInfo) {
                        // The matches are copied with ToList before removal, so the collection
                        // isn't changed while it is being enumerated. Any duplicate ids are
                        // removed too.
                        frame.Categories.Where(i => i == categoryItem.CategoryId).ToList().ForEach(
                            i => { frame.Categories.Remove(i); }
                            );
                    }
                }
            }
        }

        public void AddCategory(string categoryName)
        {
            // The new id is one above the largest existing id. For example, ids {0, 3, 5} give 6.
            // With no categories at all, Max throws on the empty sequence.
            var maxCategoryId = Categories.Select(o => o.CategoryId).Max();
            Categories.Add(new CategoryInfo() { Name = categoryName, CategoryId = maxCategoryId + 1 });
            // Rebuilding recomputes every check state. A frame can only hold the new id if it
            // already had it, so the new item normally starts unchecked.
            UpdateCategories();

            OnModified();
        }

        private RelayCommand removeCategoryCommand;
        public RelayCommand RemoveCategoryCommand
        {
            get { return removeCategoryCommand ?? (removeCategoryCommand = new RelayCommand(RemoveCategory, CanRemoveCategory)); }
        }

        private void RemoveCategory()
        {
            // Confirmation is asked only when the model reports the category as in use. An unused
            // category is removed without a prompt.
            var category = SelectedCategory.GetModel();
            if (Model.IsUsedCategory(category)) {
                var urs = MessageBox.Show(Properties.Resources.Str_Msg_DeleteCategory,
                    Properties.Resources.Str_Msg_Confirm,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
                if (urs != MessageBoxResult.Yes)
                    return;
            }

            Model.RemoveCategory(category);
            UpdateCategories();

            OnModified();
        }

        private bool CanRemoveCategory()
        {
            return SelectedCategory != null;
        }

        #endregion


    }

    /// <summary>
    /// Exposes one CategoryInfo to the view. Name and id edits go straight into that shared model
    /// object, while IsChecked lives only here and is copied into frames by the detail view model.
    /// </summary>
    class CategoryItemViewModel : BindableBase
    {
        private CategoryInfo Model { get; set; }

        public string CategoryName
        {
            get { return Model.Name; }
            set { Model.Name = value; OnPropertyChanged("CategoryName"); }
        }

        public int CategoryId
        {
            get { return Model.CategoryId; }
            set { 
                Model.CategoryId = value; 
                OnPropertyChanged("CategoryId");
            }
        }

        /// <summary>
        /// Null means the frames disagree about this category.
        /// </summary>
        private bool? isChecked;
        public bool? IsChecked {
            get { return isChecked; }
            set { SetProperty(ref isChecked, value, "IsChecked"); }
        }

        public bool IsEmbeded {
            get { return Model.IsEmbeded; }
        }

        public CategoryItemViewModel(CategoryInfo model)
        {
            this.Model = model;
        }

        /// <summary>
        /// Returns the wrapped instance itself, which RemoveCategory passes to the model to find
        /// and remove it.
        /// </summary>
        public CategoryInfo GetModel()
        {
            return Model;
        }
    }
}
