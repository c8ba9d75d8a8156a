using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace BaseLibrary.Common
{
    /// <summary>
    /// A list view that keeps a selection of many items. The selection holds only items that the
    /// view shows: items removed from the list or filtered out leave it.
    /// The current item follows the selection: moving the current item to an item outside the
    /// selection selects that item alone, and a selection made elsewhere moves the current item to
    /// the first selected item unless the current item is already selected.
    /// </summary>
    public class MultiSelectCollectionView<T> : ListCollectionView
    {
        private readonly ObservableCollection<T> selectedItems = new ObservableCollection<T>();
        private readonly List<ListBox> controls = new List<ListBox>();
        private ListBox changingControl;
        private bool isUpdatingControls;

        public MultiSelectCollectionView(IList list)
            : base(list)
        {
            this.selectedItems.CollectionChanged += this.OnSelectedItemsChanged;
        }

        /// <summary>
        /// The selected items, in the order they were selected.
        /// </summary>
        public ObservableCollection<T> SelectedItems
        {
            get { return this.selectedItems; }
        }

        /// <summary>
        /// Selects this item alone and makes it the current item; null clears the selection.
        /// </summary>
        public void SelectItem(T item)
        {
            this.selectedItems.Clear();
            this.SelectItems(new[] { item });
        }

        /// <summary>
        /// Adds the items that the view shows to the selection.
        /// </summary>
        public void SelectItems(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                if (this.IsInView(item) && !this.selectedItems.Contains(item))
                {
                    this.selectedItems.Add(item);
                }
            }
            this.MoveCurrentToSelection();
        }

        public void SelectAll()
        {
            this.SelectItems(this.Cast<T>());
        }

        public void DeselectAll()
        {
            this.selectedItems.Clear();
        }

        /// <summary>
        /// Keeps the selection of a list box (SelectionMode Extended or Multiple) whose ItemsSource
        /// is this view in step with SelectedItems, both ways. Its view calls this once the list
        /// box shows this view, and RemoveControl when it is done.
        /// </summary>
        public void AddControl(ListBox listBox)
        {
            listBox.SelectedItems.Clear();
            foreach (var item in this.selectedItems)
            {
                listBox.SelectedItems.Add(item);
            }
            this.controls.Add(listBox);
            listBox.SelectionChanged += this.OnControlSelectionChanged;
        }

        public void RemoveControl(ListBox listBox)
        {
            listBox.SelectionChanged -= this.OnControlSelectionChanged;
            this.controls.Remove(listBox);
        }

        public override bool MoveCurrentToPosition(int position)
        {
            var result = base.MoveCurrentToPosition(position);
            if (this.CurrentItem is T && !((IList)this.selectedItems).Contains(this.CurrentItem))
            {
                this.SelectItem((T)this.CurrentItem);
            }
            return result;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnCollectionChanged(args);
            if (args.Action != NotifyCollectionChangedAction.Add)
            {
                foreach (var item in this.selectedItems.Where(o => !this.IsInView(o)).ToList())
                {
                    this.selectedItems.Remove(item);
                }
            }
        }

        private bool IsInView(T item)
        {
            // Unlike Contains, this may be asked while a refresh is deferred.
            return ((IList)this.SourceCollection).Contains(item) && this.PassesFilter(item);
        }

        private void MoveCurrentToSelection()
        {
            if (this.selectedItems.Count > 0 && !((IList)this.selectedItems).Contains(this.CurrentItem))
            {
                this.MoveCurrentTo(this.selectedItems[0]);
            }
        }

        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.isUpdatingControls = true;
            try
            {
                foreach (var listBox in this.controls.Where(o => o != this.changingControl))
                {
                    // Clear is the only change that ObservableCollection reports as Reset.
                    if (e.Action == NotifyCollectionChangedAction.Reset)
                    {
                        listBox.SelectedItems.Clear();
                    }
                    if (e.OldItems != null)
                    {
                        foreach (var item in e.OldItems)
                        {
                            listBox.SelectedItems.Remove(item);
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (var item in e.NewItems)
                        {
                            listBox.SelectedItems.Add(item);
                        }
                    }
                }
            }
            finally
            {
                this.isUpdatingControls = false;
            }
        }

        private void OnControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from selectors inside the items.
            if (this.isUpdatingControls || e.OriginalSource != sender)
            {
                return;
            }
            this.changingControl = (ListBox)sender;
            try
            {
                foreach (var item in e.RemovedItems.OfType<T>())
                {
                    this.selectedItems.Remove(item);
                }
                foreach (var item in e.AddedItems.OfType<T>())
                {
                    if (!this.selectedItems.Contains(item))
                    {
                        this.selectedItems.Add(item);
                    }
                }
            }
            finally
            {
                this.changingControl = null;
            }
            this.MoveCurrentToSelection();
        }
    }
}
