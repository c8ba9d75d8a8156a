/*
 * Describes one layout file with a name, a path and an embedded flag that picks the folder for
 * resolving a relative path, plus two values excluded from XML serialization that live only at run
 * time. Setters go through the base class's SetProperty, and the copy constructor produces the
 * separate objects that storage hands out.
 */
using System.Xml.Serialization;
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.Model.Storage
{
    public class LayoutInfo : BindableBase
    {
        /// <summary>
        /// レイアウトデータの名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
        private string name;

        /// <summary>
        /// レイアウトデータのパス
        /// </summary>
        public string Path
        {
            get { return path; }
            set { SetProperty(ref path, value); }
        }
        private string path;

        /// <summary>
        /// 編集部の位置
        /// </summary>
        [XmlIgnore]
        public int[] EditedPieces
        {
            get { return editedPieces; }
            set { SetProperty(ref editedPieces, value); }
        }
        /// <summary>
        /// The property is marked XmlIgnore, so these positions are not written when the layout is
        /// saved as XML, and the field starts null.
        /// </summary>
        private int[] editedPieces;

        /// <summary>
        /// 正寸データ
        /// </summary>
        [XmlIgnore]
        public bool IsJustification
        {
            get { return isJustificaiton; }
            set { SetProperty(ref isJustificaiton, value); }
        }
        private bool isJustificaiton;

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
        /// レイアウトデータ情報を初期化します
        /// </summary>
        public LayoutInfo()
        { }

        /// <summary>
        /// レイアウトデータ情報を初期化します
        /// </summary>
        /// <param name="source"></param>
        public LayoutInfo(LayoutInfo source)
        {
            Name = source.Name;
            Path = source.Path;
            // Assigns the array reference, so the copy and the source share one array and a change
            // to an element through either is seen by both.
            EditedPieces = source.EditedPieces;
            IsJustification = source.IsJustification;
            IsEmbeded = source.IsEmbeded;
        }
    }
}
