using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// レイアウトデータ情報を格納するコレクション
    /// </summary>
    public class LayoutList : ObservableCollection<LayoutInfo>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutList()
        { }

        /// <summary>
        /// 指定した元コレクションから 
        /// LayoutList クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source"></param>
        public LayoutList(IEnumerable<LayoutInfo> source)
            : base(source)
        { }
    }
}
