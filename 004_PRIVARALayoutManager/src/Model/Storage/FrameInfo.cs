/*
 * Describes one frame file with a display name, a path, the ids of the categories it belongs to,
 * and whether it ships with the program, which decides the folder its relative path is resolved
 * against.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.Model.Storage
{
    public class FrameInfo : BindableBase
    {
        /// <summary>
        /// フレームの名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
        private string name;

        /// <summary>
        /// フレームのファイルパス
        /// </summary>
        public string Path
        {
            get { return path; }
            set { SetProperty(ref path, value); }
        }
        private string path;

        /// <summary>
        /// フレームのカテゴリ
        /// </summary>
        public ObservableCollection<int> Categories
        {
            get { return categories; }
            set { SetProperty(ref categories, value); }
        }
        /// <summary>
        /// Starts as an empty collection so a frame made with the default constructor already has a
        /// list to add category ids to.
        /// </summary>
        private ObservableCollection<int> categories = new ObservableCollection<int>();

        /// <summary>
        /// 組込みファイルか
        /// </summary>
        public bool IsEmbeded
        {
            get { return isEmbeded; }
            set { SetProperty(ref isEmbeded, value); }
        }
        private bool isEmbeded;

        /// <summary>
        /// フレーム情報を初期化します
        /// </summary>
        public FrameInfo()
        { }

        /// <summary>
        /// フレーム情報を初期化します
        /// </summary>
        /// <param name="source"></param>
        public FrameInfo(FrameInfo source)
        {
            Name = source.Name;
            Path = source.Path;
            // Copies the ids into a new collection, so adding or removing categories on the copy
            // does not change the source frame.
            Categories = new ObservableCollection<int>(source.Categories);
            IsEmbeded = source.IsEmbeded;
        }

    }
}
