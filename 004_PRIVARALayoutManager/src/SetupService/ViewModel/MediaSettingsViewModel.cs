/*
 * Edits the ordered list of media entries held by a MediaList model for the setup screen.
 * MediaList is a read-only view wrapped around the same model, so the add, delete and move
 * commands change Model directly and the view follows. SelectedMedia drives the commands: every
 * assignment re-evaluates their CanExecute through UpdateCommandState, which is why each command
 * ends by reassigning it. IsModified is set either by those commands or by a property change on an
 * item hooked when MediaList was assigned.
 */
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;
using PRIVARA.LayoutManager.Properties;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PRIVARA.LayoutManager.SetupService.ViewModel
{
    /// <summary>
    /// メディアの設定のViewModel
    /// </summary>
    class MediaSettingsViewModel : BindableBase
    {
        /// <summary>
        /// Starts false and is only ever set to true in this class; nothing here clears it.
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

        /// <summary>
        /// モデルのデータを反映させる外側コレクションを取得もしくは設定します。
        /// </summary>
        ReadOnlyObservableCollection<MediaInfo> mediaList;
        /// <summary>
        /// モデルのデータを表示させる外側コレクションを取得もしくは設定します。
        /// </summary>
        public ReadOnlyObservableCollection<MediaInfo> MediaList
        {
            get { return mediaList; }
            set
            {
                // Assigning the same instance again is ignored, so handlers are never attached
                // twice to the same items.
                if (mediaList != value)
                {
                    // Detach from the previous items while MediaList still returns the old list,
                    // so edits to entries of a discarded list no longer mark this view model
                    // modified.
                    if (mediaList != null)
                    {
                        // 外側コレクションのアイテム削除
                        foreach (var item in MediaList)
                        {
                            item.PropertyChanged -= ContainedElementChanged;
                        }
                    }
                    mediaList = value;
                    OnPropertyChanged(nameof(MediaList));

                    // Hook each current item so that any property change on a MediaInfo sets
                    // IsModified through ContainedElementChanged.
                    if (mediaList != null)
                    {
                        // 外側コレクションのアイテムリストを初期化
                        foreach (var item in mediaList)
                        {
                            item.PropertyChanged += ContainedElementChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 外側コレクションの変更されたときの立ち上がってくるイベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MediaList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged item in e.OldItems)
                {
                    item.PropertyChanged -= ContainedElementChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (INotifyPropertyChanged item in e.NewItems)
                {
                    item.PropertyChanged += ContainedElementChanged;
                }
            }
        }

        /// <summary>
        /// Ignores which property changed and which item sent it; any change counts as a
        /// modification.
        /// </summary>
        void ContainedElementChanged(object sender, PropertyChangedEventArgs e)
        {
            IsModified = true;
        }

        /// <summary>
        /// 現在選択されているメディアを取得もしくは設定します。
        /// </summary>
        MediaInfo selectedMedia;
        /// <summary>
        /// 現在選択されているメディアを取得もしくは設定します。
        /// </summary>
        public MediaInfo SelectedMedia
        {
            get { return selectedMedia; }
            set
            {
                SetProperty(ref selectedMedia, value);
                // Runs after SetProperty on every assignment, so the buttons refresh even when
                // add, delete or move reassigns an item.
                UpdateCommandState();
            }
        }

        /// <summary>
        /// モデルを取得します。
        /// </summary>
        MediaList Model { get; set; }

        public MediaSettingsViewModel()
        {
        }

        public MediaSettingsViewModel(MediaList model)
        {
            Model = model;

            // Wraps the model collection itself, so items added, removed or moved in Model appear
            // in MediaList without rebuilding it; assigning through the property also hooks the
            // items.
            MediaList = new ReadOnlyObservableCollection<MediaInfo>(Model);
            // Selects the first entry, or null for an empty model; through UpdateCommandState this
            // also creates the three commands.
            SelectedMedia = MediaList.FirstOrDefault();
        }

        #region MoveCurrentItemCommand

        RelayCommand<int> moveCurrentItemCommand;
        /// <summary>
        /// 現在選択しているメディアを移動させるコマンド
        /// </summary>
        public RelayCommand<int> MoveCurrentItemCommand
        {
            // Created on first read and reused afterwards; the parameter is the step, -1 toward
            // the front and 1 toward the end, as CanMoveCurrentItem checks.
            get { return moveCurrentItemCommand = moveCurrentItemCommand ?? new RelayCommand<int>(MoveCurrentItem, CanMoveCurrentItem); }
        }

        /// <summary>
        /// メディアを指定した値の分だけ移動させます。
        /// </summary>
        /// <param name="parameter"></param>
        void MoveCurrentItem(int parameter)
        {
            var item = SelectedMedia;
            // Example: with A, B, C and B selected, index is 1; a step of 1 removes B to leave A,
            // C and inserts it at 2, giving A, C, B.
            var index = MediaList.IndexOf(item);

            // Removing before inserting means the target index counts positions in the shortened
            // list, as in the example above.
            Model.Remove(item);
            Model.Insert(index + parameter, item);
            // Reassigning the moved item refreshes CanExecute, for example disabling a further
            // move toward the end once the item is last.
            SelectedMedia = item;
            // Reordering raises no property change on any item, so the flag has to be set here.
            IsModified = true;
        }

        /// <summary>
        /// 現在のメディアを指定した値の分だけ移動できるかどうかを返します。
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        bool CanMoveCurrentItem(int parameter)
        {
            var item = SelectedMedia;
            // Only steps of -1 and 1 are checked against the ends of the list; any other value is
            // allowed.
            if (parameter == -1 && MediaList.First() == item)
            {
                return false;
            }
            if (parameter == 1 && MediaList.Last() == item)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region AddMediaCommand

        RelayCommand addMediaCommand;
        /// <summary>
        /// メディアを追加するコマンドを取得します。
        /// </summary>
        public RelayCommand AddMediaCommand
        {
            // Enabled only while the list has fewer than 16 entries; at 15, one more can be added,
            // and the new selection then re-evaluates this to false.
            get { return addMediaCommand = addMediaCommand ?? new RelayCommand(AddMedia, () => MediaList.Count < 16); }
        }

        void AddMedia()
        {
            // A new entry is enabled, named New and uses the folder icon from the application's
            // pack resources.
            var item = new MediaInfo()
            {
                Name = "New",
                IsEnabled = true,
                IconSource = new Uri("pack://application:,,,/Assets/Icons/Folder.png"),
            };
            Model.Add(item);
            SelectedMedia = item;
            IsModified = true;
        }

        #endregion

        #region DeleteMediaCommand

        RelayCommand deleteMediaCommand;
        /// <summary>
        /// メディアを削除するコマンドを取得します。
        /// </summary>
        public RelayCommand DeleteMediaCommand
        {
            // Needs at least two entries and a selected entry that is not embedded, so this
            // command can never empty the list or remove an embedded entry.
            get { return deleteMediaCommand = deleteMediaCommand ?? new RelayCommand(DeleteMedia, () => MediaList.Count > 1 && !SelectedMedia.IsEmbeded); }
        }

        void DeleteMedia()
        {
            MessageBoxResult ret = MessageBox.Show(
                Resources.Str_Msg_Delete,
                Resources.Str_Msg_Confirm,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.No);
            // Any answer other than Yes, including closing the dialog, leaves the list unchanged;
            // No is the default button.
            if (ret != MessageBoxResult.Yes)
            {
                return;
            }

            var index = Model.IndexOf(SelectedMedia);
            // Pick the entry to select before removing: the previous one, or the one after it when
            // the first is deleted. With three entries, deleting index 2 selects index 1, and
            // deleting index 0 selects index 1, which becomes index 0 after removal. CanExecute
            // ensures a Count of at least 2, so Math.Min yields 1.
            var newIndex = index > 0 ? index - 1 : Math.Min(1, Model.Count - 1);
            var newItem = Model.ElementAt(newIndex);
            Model.Remove(SelectedMedia);
            SelectedMedia = newItem;
            IsModified = true;
        }

        #endregion

        /// <summary>
        /// Reading the three properties creates any command not built yet, then each raises
        /// CanExecuteChanged.
        /// </summary>
        void UpdateCommandState()
        {
            MoveCurrentItemCommand.RaiseCanExecuteChanged();
            AddMediaCommand.RaiseCanExecuteChanged();
            DeleteMediaCommand.RaiseCanExecuteChanged();
        }

    }
}
