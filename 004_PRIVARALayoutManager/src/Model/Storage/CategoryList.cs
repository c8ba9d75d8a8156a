using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// カテゴリ情報を格納するコレクション
    /// </summary>
    public class CategoryList : ObservableCollection<CategoryInfo>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CategoryList()
        { }

        /// <summary>
        /// 指定した元コレクションから 
        /// CategoryList クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source"></param>
        public CategoryList(IEnumerable<CategoryInfo> source)
            : base(source)
        { }
    }
}
