/*
 * Lets the user move installed system font families between an unselected list and a selected
 * list, both exposed as dependency properties and bound through the window itself as data context.
 * The unselected list is not edited in place: UpdateUnselectedFontList rebuilds it from all system
 * families whose Source is absent from the selected list. The rebuild runs when SelectedFontList
 * is reassigned, through its change callback, and after each add or remove, because editing the
 * collection's contents does not fire that callback. Committing sets DialogResult to true.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIVARA.LayoutManager.SetupService.Controls
{
    /// <summary>
    /// RegistFontWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class RegistFontWindow : Window
    {
        /// <summary>未選択のフォントリストの依存関係プロパティ</summary>
        public static readonly DependencyProperty UnselectedFontListProperty
            = DependencyProperty.Register("UnselectedFontList",
                                            typeof(ObservableCollection<FontFamily>), 
                                            typeof(RegistFontWindow));


        /// <summary>選択済みのフォントリストの依存関係プロパティ</summary>
        public static readonly DependencyProperty SelectedFontListProperty
            = DependencyProperty.Register("SelectedFontList",
                                            typeof(ObservableCollection<FontFamily>), 
                                            typeof(RegistFontWindow),
                                            new PropertyMetadata(OnSelectedFontListChanged));

        /// <summary>未登録フォントリスト</summary>
        public ObservableCollection<FontFamily> UnselectedFontList
        {
            get { return (ObservableCollection<FontFamily>)GetValue(UnselectedFontListProperty); }
            set { SetValue(UnselectedFontListProperty, value); }
        }

        /// <summary>登録済みフォントリスト</summary>
        public ObservableCollection<FontFamily> SelectedFontList
        {
            get { return (ObservableCollection<FontFamily>)GetValue(SelectedFontListProperty); }
            set { SetValue(SelectedFontListProperty, value); }
        }

        /// <summary>
        /// Every system font family, set once in the constructor; it must be assigned before
        /// SelectedFontList is, because assigning that property rebuilds the unselected list from
        /// this field.
        /// </summary>
        private IEnumerable<FontFamily> allFontFamilyList;

        private static void OnSelectedFontListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var win = d as RegistFontWindow;

            // The callback is static and receives the owning object as d; the list is rebuilt only
            // when that object is a RegistFontWindow.
            if (win != null)
            {
                win.UpdateUnselectedFontList();
            }
        }

        private void UpdateUnselectedFontList()
        {
            // Matching is by Source, not by reference: with system families A, B and C and a
            // selected list holding a family whose Source equals B's, the new unselected list
            // holds A and C.
            this.UnselectedFontList = 
                new ObservableCollection<FontFamily>(this.allFontFamilyList
                                                        .Where(o => !this.SelectedFontList.Any(i => i.Source == o.Source)));
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RegistFontWindow()
        {
            this.InitializeComponent();
            this.DataContext = this;

            this.allFontFamilyList = Fonts.SystemFontFamilies;

            this.UnselectedFontList = new ObservableCollection<FontFamily>(this.allFontFamilyList);
            // Assigning this fires OnSelectedFontListChanged, which recomputes the unselected
            // list; with an empty selection that is every system family.
            this.SelectedFontList = new ObservableCollection<FontFamily>();

            this.lstUnselectedFont.SelectedItem = this.UnselectedFontList.FirstOrDefault();
            // FirstOrDefault gives null on an empty list, so the selected list starts with nothing
            // highlighted.
            this.lstSelectedFont.SelectedItem = this.SelectedFontList.FirstOrDefault();
        }

        /// <summary>
        /// フォントリストに追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRegist(object sender, RoutedEventArgs e)
        {
            // 選択済みリストに追加
            var newItem = this.lstUnselectedFont.SelectedItem as FontFamily;
            if (newItem == null)
            {
                return;
            }
            // This duplicate check compares references, so it catches re-adding the same
            // FontFamily instance.
            var flg = this.SelectedFontList.Any(o => o == newItem);
            if (!flg)
            {
                this.SelectedFontList.Add(newItem);
                // Add changes the collection's contents without reassigning the property, so the
                // change callback does not run and the rebuild has to be called here.
                this.UpdateUnselectedFontList();
            }
        }

        /// <summary>
        /// フォントリストから削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUnregist(object sender, RoutedEventArgs e)
        {
            // すでにあるなら削除
            var item = this.lstSelectedFont.SelectedItem as FontFamily;
            if (item == null)
            {
                return;
            }
            this.SelectedFontList.Remove(item);
            // After removal the family's Source is no longer selected, so the rebuild puts it back
            // into the unselected list.
            this.UpdateUnselectedFontList();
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
