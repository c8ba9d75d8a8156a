/*
 * Holds the values of the master settings file: version, frames, categories, layouts, media,
 * system settings and presets. Each is exposed through a property whose setter goes through the
 * base class's SetProperty. The parameterless constructor leaves every field null. The copy
 * constructor fills all seven properties from another instance and rebuilds each list from
 * per-element copies.
 */
using BaseLibrary.Common;
using System.Linq;

namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// マスター設定ファイルで使用する設定値。
    /// </summary>
    public class Config : BindableBase
    {
        /// <summary>バージョン情報</summary>
        private VersionInfo version;
        /// <summary>枠のリスト</summary>
        private FrameList frameList;
        /// <summary>カテゴリのリスト</summary>
        private CategoryList categoryList;
        /// <summary>レイアウトのリスト</summary>
        private LayoutList layoutList;
        /// <summary>メディアのリスト</summary>
        private MediaList mediaList;
        /// <summary>システム設定</summary>
        private SystemSettingInfo systemSettings;
        /// <summary>プリセットのリスト</summary>
        private PresetList presetList;

        /// <summary>
        /// バージョン
        /// </summary>
        public VersionInfo Version { get { return version; } set { SetProperty<VersionInfo>(ref version, value); } }

        /// <summary>
        /// 枠情報
        /// </summary>
        public FrameList FrameList { get { return frameList; } set { SetProperty<FrameList>(ref frameList, value); } }

        /// <summary>
        /// カテゴリリスト
        /// </summary>
        public CategoryList CategoryList { get { return categoryList; } set { SetProperty<CategoryList>(ref categoryList, value); } }

        /// <summary>
        /// レイアウトリスト
        /// </summary>
        public LayoutList LayoutList { get { return layoutList; } set { SetProperty<LayoutList>(ref layoutList, value); } }

        /// <summary>
        /// メディアリスト
        /// </summary>
        public MediaList MediaList { get { return mediaList; } set { SetProperty<MediaList>(ref mediaList, value); } }

        /// <summary>
        /// システム設定情報
        /// </summary>
        public SystemSettingInfo SystemSettings { get { return systemSettings; } set { SetProperty<SystemSettingInfo>(ref systemSettings, value); } }

        /// <summary>
        /// プリセットリスト
        /// </summary>
        public PresetList PresetList { get { return presetList; } set { SetProperty<PresetList>(ref presetList, value); } }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public Config()
        {
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="source"></param>
        public Config(Config source)
        {
            // Version is assigned directly, unlike the other six members, which each go through a
            // constructor that takes the source item.
            this.Version = source.Version;
            // Each list is rebuilt by passing every element to its info type's constructor and the
            // resulting sequence to the list constructor. A null list in source makes Select throw
            // ArgumentNullException, so source must be fully populated; a Config from the
            // parameterless constructor would fail here.
            this.FrameList = new FrameList(source.FrameList.Select(o => new FrameInfo(o)));
            this.CategoryList = new CategoryList(source.CategoryList.Select(o => new CategoryInfo(o)));
            this.LayoutList = new LayoutList(source.LayoutList.Select(o => new LayoutInfo(o)));
            this.MediaList = new MediaList(source.MediaList.Select(o => new MediaInfo(o)));
            // System settings is a single object rather than a list, so it is handed to its
            // constructor directly instead of being mapped element by element.
            this.SystemSettings = new SystemSettingInfo(source.SystemSettings);
            // All assignments go through the property setters, so SetProperty runs once for each
            // of the seven members, in this order.
            this.PresetList = new PresetList(source.PresetList.Select(o => new PresetInfo(o)));
        }
    }
}
