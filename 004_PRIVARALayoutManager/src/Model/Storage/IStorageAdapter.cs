namespace PRIVARA.LayoutManager.Model.Storage
{
    /// <summary>
    /// Where the settings are kept and where frame and layout files are found. Each Get method
    /// hands out copies, so callers may edit the result freely.
    /// </summary>
    public interface IStorageAdapter
    {
        string UserDataFolder { get; }

        Config Load();

        bool Save(Config config);

        MediaList GetMediaList();

        PresetList GetPresetList();

        FrameList GetFrameList();

        CategoryList GetCategoryList();

        LayoutList GetLayoutList();

        SystemSettingInfo GetSystemSettings();

        string SelectFrameFilePath(FrameInfo frame);

        string SelectLayoutFilePath(LayoutInfo layout);
    }
}
