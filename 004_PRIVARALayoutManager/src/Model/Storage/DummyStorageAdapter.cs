/*
 * Implements the storage adapter interface by keeping the configuration in one static Config built
 * at type initialization: a single borderless frame, one category, eight disabled media entries,
 * system settings and one print preset. Save and Load only exchange Config objects built from that
 * shared one. The list getters rebuild the stored lists as new collections of per-item copies, so
 * callers can edit what they receive without touching the stored entries until they call Save.
 * Relative frame and layout paths are resolved against two folders read from the application
 * settings, with the executable's folder as a fallback.
 */
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Properties;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace PRIVARA.LayoutManager.Model.Storage
{
    class DummyStorageAdapter : IStorageAdapter
    {
        public string StoragePath { get; set; }

        public string UserDataFolder { get; set; }

        public string ProgramDataFolder { get; set; }

        public DummyStorageAdapter()
        {
            // The user data folder is used as configured after environment-variable expansion,
            // with no existence check, unlike the program data folder below.
            this.UserDataFolder = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["UserDataFolder"]);
            var programDataFolder = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["ProgramDataFolder"]);

            // The configured program data folder is used only if it exists; otherwise embedded
            // files resolve against the executable's folder, and the later fallback in
            // SelectFilePath then lands on the same path.
            if (Directory.Exists(programDataFolder))
            {
                this.ProgramDataFolder = programDataFolder;
            }
            else
            {
                this.ProgramDataFolder = AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        /// <summary>
        /// Static, so every adapter instance shares one configuration; the static constructor fills
        /// it before the type is first used, and Save replaces it.
        /// </summary>
        public static Config DummyConfig { get; private set; }

        static DummyStorageAdapter()
        {
            string FrameNoBorderName = Resources.Str_Frame_Borderless;
            string ServicePhotoPrint = Resources.Str_Service_PhotoPrint;

            var msgFont = SystemFonts.MessageFontFamily;

            DummyConfig = new Config
            {
                Version = new VersionInfo { MajorVersion = 1, MinorVersion = 0 },
                FrameList = new FrameList
                {
                    new FrameInfo
                    {
                        Name = FrameNoBorderName,
                        Path = "frame/NoBorder/NoBorder.maml",
                        IsEmbeded = true,
                        Categories = new System.Collections.ObjectModel.ObservableCollection<int> { 1 },
                    },
                },
                CategoryList = new CategoryList
                {
                    new CategoryInfo
                    {
                        // CategoryId 1 is the id the built-in frame lists in its Categories, which
                        // places that frame in this category.
                        Name = ServicePhotoPrint,
                        CategoryId = 1,
                        IsEmbeded = true
                    }
                },
                LayoutList = new LayoutList
                {
                },
                MediaList = new MediaList
                {
                    new MediaInfo{ Name = "SD Card", IconSource = new Uri("pack://application:,,,/Assets/Icons/SDCard.png"), IsEnabled = false, IsEmbeded = true },
                    new MediaInfo{ Name = "miniSD Card", IconSource = new Uri("pack://application:,,,/Assets/Icons/miniSD.png"), IsEnabled = false, IsEmbeded = true },
                    new MediaInfo{ Name = "MicroSD Card", IconSource = new Uri("pack://application:,,,/Assets/Icons/MicroSD.png"), IsEnabled = false, IsEmbeded = true },
                    new MediaInfo{ Name = "CF Card", IconSource = new Uri("pack://application:,,,/Assets/Icons/CompactFlash.png"), IsEnabled = false, IsEmbeded = true },
                    new MediaInfo{ Name = "Memory Stick", IconSource = new Uri("pack://application:,,,/Assets/Icons/MemoryStick.png"), IsEnabled = false, IsEmbeded = true },
                    new MediaInfo{ Name = "Memory Stick Duo", IconSource = new Uri("pack://application:,,,/Assets/Icons/MemoryStickDuo.png"), IsEnabled = false, IsEmbeded = true },
                    new MediaInfo{ Name = "USB Memory", IconSource = new Uri("pack://application:,,,/Assets/Icons/USBMemory.png"), IsEnabled = false, IsEmbeded = true },
                    new MediaInfo{ Name = "CD/DVD", IconSource = new Uri("pack://application:,,,/Assets/Icons/CDRom.png"), IsEnabled = false, IsEmbeded = true },
                },
                SystemSettings = new SystemSettingInfo
                {
                    IsFullScreenMode = true,
                    OrderComment = string.Empty,
                    ShowAdminMenu = true,
                    RegistedFontList = new System.Collections.ObjectModel.ObservableCollection<System.Windows.Media.FontFamily>(),
                },
                PresetList = new PresetList
                {
                    new PresetInfo
                    {
                        Name = "4x6(Glossy)",
                        Width = 152000,
                        Length = 102000,
                        PaperType = "Glossy",
                        Price = 60m,//二次元バーコードによるIPP印刷では非対応状態になるので固定値60を入れておく
                        IsPrint = true
                    }
                },
            };
        }

        public bool Save(Config config)
        {
            // Replaces the shared configuration with a new Config built from the argument and
            // reports success in every case.
            DummyConfig = new Config(config);

            return true;
        }

        public Config Load()
        {
            // Returns a new Config built from the stored one, not the stored instance itself.
            return new Config(DummyConfig);
        }

        public MediaList GetMediaList()
        {
            // Unlike the getters below, this one and GetPresetList read DummyConfig directly
            // instead of going through Load; in both cases each item is rebuilt with its copy
            // constructor, so the returned collection holds new item objects.
            return new MediaList(DummyConfig.MediaList.Select(o => new MediaInfo(o)));
        }

        public PresetList GetPresetList()
        {
            return new PresetList(DummyConfig.PresetList.Select(o => new PresetInfo(o)));
        }

        public FrameList GetFrameList()
        {
            var config = Load();


            // Each FrameInfo copy gets its own Categories collection, so editing a returned
            // frame's category ids leaves the stored frame unchanged.
            return new FrameList(config.FrameList.Select(o => new FrameInfo(o)));
        }

        public CategoryList GetCategoryList()
        {
            var config = Load();

            return new CategoryList(config.CategoryList.Select(o => new CategoryInfo(o)));
        }

        public SystemSettingInfo GetSystemSettings()
        {
            var config = Load();

            // Copying reads OrderOutputPath, so an empty stored path comes back filled with the
            // default order folder.
            return new SystemSettingInfo(config.SystemSettings);
        }

        public LayoutList GetLayoutList()
        {
            var config = Load();

            return new LayoutList(config.LayoutList.Select(o => new LayoutInfo(o)));
        }

        public string SelectFrameFilePath(FrameInfo frame)
        {
            return SelectFilePath(frame.Path, frame.IsEmbeded);
        }

        public string SelectLayoutFilePath(LayoutInfo layout)
        {
            return SelectFilePath(layout.Path, layout.IsEmbeded);
        }

        /// <summary>
        /// A rooted path is returned unchanged; a relative one is joined to ProgramDataFolder for
        /// embedded files and to UserDataFolder otherwise. Example: the built-in
        /// frame/NoBorder/NoBorder.maml with IsEmbeded true becomes
        /// ProgramDataFolder\frame\NoBorder\NoBorder.maml, or
        /// BaseDirectory\frame\NoBorder\NoBorder.maml if no file exists at the first path.
        /// </summary>
        private string SelectFilePath(string filepath, bool isEmbeded)
        {
            //ファイルパスは相対座標か絶対座標か
            //絶対座標であればそのままパスを使用できる
            if (Path.IsPathRooted(filepath))
            {
                return filepath;
            }

            var baseDir = isEmbeded ? ProgramDataFolder : UserDataFolder;
            var path = Path.Combine(baseDir, filepath);

            //指定したパスにファイルが存在しない場合の対応
            if (!File.Exists(path))
            {
                // Only embedded files get the fallback; a missing user file still comes back as
                // the combined path, and the fallback path is returned without checking that it
                // exists.
                if (isEmbeded)
                {
                    //内部リソースで指定されている場合は、実行ファイルから探す
                    baseDir = AppDomain.CurrentDomain.BaseDirectory;
                    path = Path.Combine(baseDir, filepath);
                }
            }
            return path;
        }
    }
}
