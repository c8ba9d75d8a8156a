/*
 * Holds the state of one layout: its size, frame type, placeholder comment and date text, the
 * image and text items, and the current selection. Drops on any image item are forwarded through
 * OnImageDropped and re-raised as this class's ImageDropped, with the layout as sender. These
 * subscriptions follow both a swap of ImageList and changes inside it. SelectedItem moves the
 * IsSelected flag from the old item to the new one and recomputes Selection; ClickCommand toggles
 * it, and ClearSelectedItem removes or resets the chosen item. Assigning FrameDateTime rebuilds
 * the four date strings.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using FenriDex.Common;
using System.Globalization;

#pragma warning disable 1591

namespace FenriDex
{
    public enum FrameType
    {
        Free,
        FixedAspect,
        FixedSize,
    }
    /// <summary>
    /// Category of the current selection, set by OnSelectedItemChanged from the selected item's
    /// type and, for images, from its IsEmpty flag.
    /// </summary>
    public enum SelectionType
    {
        None,
        EmptyImage,
        Image,
        Text,
    }
    public class LayoutViewModel: BindableBase
    {
        /// <summary>
        /// Raised whenever an image item in the current ImageList raises its own ImageDropped; the
        /// DropEventArgs pass through unchanged, but the sender becomes this view model.
        /// </summary>
        public event EventHandler<DropEventArgs> ImageDropped;

        public SelectionType Selection
        {
            get { return this.selection; }
            set { this.SetProperty(ref this.selection, value); }
        }
        private SelectionType selection;
        
        public double LayoutWidth
        {
            get { return this.layoutWidth; }
            set
            {
                this.SetProperty(ref this.layoutWidth, value);
            }
        }
        private double layoutWidth = 152;

        public double LayoutHeight
        {
            get { return this.layoutHeight; }
            set
            {
                this.SetProperty(ref this.layoutHeight, value);
            }
        }
        private double layoutHeight = 102;

        public FrameType Type
        {
            get { return this.type; }
            set { this.SetProperty(ref this.type, value); }
        }
        private FrameType type;
        #region ApplicationTeXT

        public string FrameComment
        {
            get { return this.frameComment; }
            set { this.SetProperty(ref this.frameComment, value); }
        }
        /// <summary>
        /// The comment and date fields start as dollar-delimited placeholder tokens and keep them
        /// until FrameDateTime is first assigned.
        /// </summary>
        private string frameComment = "$APPLICATION_TEXT$";

        public DateTime? FrameDateTime
        {
            get { return this.frameDateTime; }
            set
            {
                this.SetProperty(ref this.frameDateTime, value);
                // Runs on every assignment, even an unchanged one, so the four date strings are
                // always rebuilt from the stored value.
                this.UpdateFrameDateTime();
            }
        }
        /// <summary>
        /// Starts as DateTime.MinValue, yet the date strings keep their placeholders, because a
        /// field initializer bypasses the setter and UpdateFrameDateTime.
        /// </summary>
        private DateTime? frameDateTime = new DateTime();

        public string FrameDateYear
        {
            get { return this.frameDateYear; }
            set { this.SetProperty(ref this.frameDateYear, value); }
        }
        private string frameDateYear = "$YYYY$";

        public string FrameDateMonth
        {
            get { return this.frameDateMonth; }
            set { this.SetProperty(ref this.frameDateMonth, value); }
        }
        private string frameDateMonth = "$MM$"; 

        public string FrameDateDay
        {
            get { return this.frameDateDay; }
            set { this.SetProperty(ref this.frameDateDay, value); }
        }
        private string frameDateDay = "$DD$";

        public string FrameDateYearJP
        {
            get { return this.frameDateYearJP; }
            set { this.SetProperty(ref this.frameDateYearJP, value); }
        }
        private string frameDateYearJP = "$YYJP$";

        /// <summary>
        /// A null date blanks all four strings; otherwise year, month and day are formatted as
        /// four, two and two digits, so month 3 becomes 03 and day 7 becomes 07.
        /// </summary>
        private void UpdateFrameDateTime()
        {
            if (!this.FrameDateTime.HasValue)
            {
                this.FrameDateYear = String.Empty;
                this.FrameDateMonth = String.Empty;
                this.FrameDateDay = String.Empty;
                this.FrameDateYearJP = String.Empty;
                return;
            }
            DateTime dt = this.FrameDateTime.Value;
            // These three use the current culture's calendar, while the era year below sets the
            // Japanese calendar on its own culture object.
            this.FrameDateYear = dt.ToString("yyyy");
            this.FrameDateMonth = dt.ToString("MM");
            this.FrameDateDay = dt.ToString("dd");

            try
            {
                var jpCalendar = new CultureInfo("ja-JP", true);
                // With JapaneseCalendar set, yy yields the year within the date's era, zero-padded
                // to two digits, so era year 5 becomes 05.
                jpCalendar.DateTimeFormat.Calendar = new JapaneseCalendar();
                this.FrameDateYearJP = dt.ToString("yy", jpCalendar);
            }
            catch (Exception ex)
            {
                // Any exception, such as a date before the range JapaneseCalendar supports, leaves
                // only the era year empty; the year, month and day set above remain.
                Trace.WriteLine("JapaneseCalendar is not supported before 1868/9/8.");
                Trace.WriteLine(ex.Message);

                this.FrameDateYearJP = string.Empty;
            }

        }
        #endregion

        public ObservableCollection<ImageItemViewModel> ImageList
        {
            get { return this.imageList; }
            set
            {
                // Detaches the handlers from the old collection and each of its items before
                // attaching them to the new one, so items of a replaced collection no longer
                // forward drops here.
                if (this.imageList != value)
                {
                    if (this.imageList != null)
                    {
                        this.ImageList.CollectionChanged -= this.ImageList_CollectionChanged;
                        foreach (var item in this.imageList)
                        {
                            item.ImageDropped -= this.OnImageDropped;
                        }
                    }
                    this.imageList = value;
                    OnPropertyChanged();
                    if (this.imageList != null)
                    {
                        this.ImageList.CollectionChanged += this.ImageList_CollectionChanged;
                        foreach (var item in this.imageList)
                        {
                            item.ImageDropped += this.OnImageDropped;
                        }
                        this.subscribedItems = new List<ImageItemViewModel>(this.imageList);
                    }
                }
            }
        }
        private ObservableCollection<ImageItemViewModel> imageList;
        // The items subscribed to, since a Reset (Clear) lists no old items.
        private List<ImageItemViewModel> subscribedItems = new List<ImageItemViewModel>();

        /// <summary>
        /// Keeps the item subscriptions in step with added, removed, replaced and cleared items.
        /// </summary>
        void ImageList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // For Add, Remove, Replace and Move the event's own OldItems are used; only Reset
            // falls back to the snapshot.
            IList oldItems = e.Action == NotifyCollectionChangedAction.Reset ? this.subscribedItems : e.OldItems;
            if (oldItems != null)
            {
                foreach (ImageItemViewModel item in oldItems)
                {
                    item.ImageDropped -= this.OnImageDropped;
                }
            }
            // On Move, OldItems and NewItems hold the same item, so it is detached and reattached,
            // ending with exactly one handler.
            if (e.NewItems != null)
            {
                foreach (ImageItemViewModel item in e.NewItems)
                {
                    item.ImageDropped += this.OnImageDropped;
                }
            }
            // Refreshed after every change from the current collection, so the next Reset detaches
            // exactly what is attached now.
            this.subscribedItems = new List<ImageItemViewModel>(this.imageList);
        }

        protected virtual void OnImageDropped(object sender, DropEventArgs e)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot cause a NullReferenceException.
            var img = this.ImageDropped;
            if (img != null)
            {
                img(this, e);
            }
        }

        public ObservableCollection<TextItemViewModel> TextList
        {
            get { return this.textList; }
            set
            {
                // Unlike ImageList, no events of the text collection or its items are subscribed
                // to.
                this.SetProperty( ref this.textList, value);
            }
        }
        private ObservableCollection<TextItemViewModel> textList;
        #region 選択状態

        public LayoutItemViewModel SelectedItem
        {
            get { return this.selectedItem; }
            // Clears IsSelected on the old item before setting it on the new one, so reassigning
            // the current item leaves it selected.
            set
            {
                if (this.selectedItem != null)
                {
                    this.selectedItem.IsSelected = false;
                }
                this.selectedItem = value;
                if (this.selectedItem != null)
                {
                    this.selectedItem.IsSelected = true;
                }
                this.OnSelectedItemChanged();
            }
        }
        private LayoutItemViewModel selectedItem;

        public RelayCommand<object> ClickCommand
        {
            get { return this.clickCommand ?? (this.clickCommand = new RelayCommand<object>(this.Click)); }
        }
        private RelayCommand<object> clickCommand;

        /// <summary>
        /// Toggles selection: clicking another item selects it, clicking the selected item clears
        /// the selection, and a parameter that is not a LayoutItemViewModel becomes null, which
        /// also clears it.
        /// </summary>
        void Click(object parameter)
        {
            var item = parameter as LayoutItemViewModel;

            // 選択状態の反転
            if (item != this.SelectedItem)
            {
                this.SelectedItem = item;
            }
            else
            {
                this.SelectedItem = null;
            }
        }

        /// <summary>
        /// Needs a selection: a text item is removed from TextList and deselected, while any other
        /// item is reset in place and stays selected; with SelectedItem null, the else branch
        /// throws NullReferenceException.
        /// </summary>
        public void ClearSelectedItem()
        {
            TextItemViewModel textItem;
            if ((textItem = SelectedItem as TextItemViewModel) != null)
            {
                this.TextList.Remove(textItem);
                // Deselecting after removal drops the removed item's IsSelected flag and sets
                // Selection to None.
                this.SelectedItem = null;
            }
            else
            {
                this.SelectedItem.Reset();
            }
        }
        #endregion

        protected virtual void OnSelectedItemChanged()
        {
            // IsEmpty is read once, at the moment of the selection change.
            if (this.SelectedItem is ImageItemViewModel)
            {
                var image = (this.SelectedItem as ImageItemViewModel);
                this.Selection = image.IsEmpty ? SelectionType.EmptyImage : SelectionType.Image;
            }
            else if (this.SelectedItem is TextItemViewModel)
            {
                this.Selection = SelectionType.Text;
            }
            else
            {
                this.Selection = SelectionType.None;
            }
        }
    }
}
