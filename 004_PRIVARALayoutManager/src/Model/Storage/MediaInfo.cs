using System;
using System.Xml.Serialization;
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.Model.Storage
{
    public class MediaInfo : BindableBase
    {
        /// <summary>
        /// メディアの名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
        private string name;

        /// <summary>
        /// 読み込むドキュメントファイルへのパス
        /// </summary>
        public string Path
        {
            get { return path; }
            set { SetProperty(ref path, value); }
        }
        private string path;

        /// <summary>
        /// アイコン画像
        /// </summary>
        [XmlIgnore]
        public Uri IconSource
        {
            get { return iconSource; }
            set { SetProperty(ref iconSource, value); }
        }
        private Uri iconSource;

        /// <summary>
        /// This is the serialized form of IconSource, since the Uri property itself is XmlIgnore.
        /// Null maps to null both ways. The string may be an absolute or a relative URI.
        /// </summary>
        public string IconSourcePath
        {
            get
            {
                return IconSource == null ? null : IconSource.ToString();
            }
            set
            {
                IconSource = value == null ? null : new Uri(value, UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// ボタンが有効かどうか
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetProperty(ref isEnabled, value); }
        }
        private bool isEnabled;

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
        /// メディア情報を初期化します
        /// </summary>
        public MediaInfo()
        { }

        /// <summary>
        /// メディア情報を初期化します
        /// </summary>
        /// <param name="source"></param>
        public MediaInfo(MediaInfo source)
        {
            Name = source.Name;
            Path = source.Path;
            IconSource = source.IconSource;
            // This line rebuilds IconSource from its string, which overwrites the assignment just
            // above. The copy ends with a Uri equal to the source's.
            IconSourcePath = source.IconSourcePath;
            IsEnabled = source.IsEnabled;
            IsEmbeded = source.IsEmbeded;
        }
    }
}
