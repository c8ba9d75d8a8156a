using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// メディア情報を格納するコレクション
    /// </summary>
    public class MediaList : ObservableCollection<MediaInfo>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MediaList()
        { }

        /// <summary>
        /// 指定した元コレクションから 
        /// MediaList クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source"></param>
        public MediaList(IEnumerable<MediaInfo> source)
            : base(source)
        { }
    }
}
