using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// プリセットを表すコレクション
    /// </summary>
    public class PresetList : ObservableCollection<PresetInfo>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PresetList()
        { }

        /// <summary>
        /// 指定した元コレクションから 
        /// PresetList クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source"></param>
        public PresetList(IEnumerable<PresetInfo> source)
            : base(source)
        { }
    }
}
