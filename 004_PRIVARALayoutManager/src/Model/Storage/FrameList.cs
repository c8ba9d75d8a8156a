using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// フレーム情報を格納するコレクション
    /// </summary>
    public class FrameList : ObservableCollection<FrameInfo>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FrameList()
        { }

        /// <summary>
        /// 指定した元コレクションから 
        /// FrameList クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source"></param>
        public FrameList(IEnumerable<FrameInfo> source)
            : base(source)
        { }
    }
}
