/*
 * Stores the whole Config as a single XML file, with the folder locations read from app settings
 * after environment variables such as %APPDATA% are expanded. Load falls back to the
 * DummyStorageAdapter's data when the file is missing or its major version is 0. Each Get method
 * reloads the file and wraps one list from it. The Select path methods turn the relative paths of
 * frames and layouts into file locations under the user data folder or the program data folder.
 */
using BaseLibrary.Common;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PRIVARA.LayoutManager.Model.Storage
{
    internal class XmlStorageAdapter : IStorageAdapter
    {
        public string StoragePath { get; set; }

        public string DBFolder { get; set; }

        public string UserDataFolder { get; set; }

        public string ProgramDataFolder { get; set; }
        public XmlStorageAdapter()
        {
            var dbfolder = ConfigurationManager.AppSettings["DBFolder"];
            DBFolder = Environment.ExpandEnvironmentVariables(dbfolder);
            var filename = ConfigurationManager.AppSettings["SettingFileName"];
            StoragePath = Path.Combine(DBFolder, filename);

            UserDataFolder = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["UserDataFolder"]);

            // When the configured program data folder does not exist, the application's base
            // directory is used instead.
            var procPath = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["ProgramDataFolder"]);
            if(Directory.Exists(procPath))
            {
                ProgramDataFolder = procPath;
            }
            else
            {
                ProgramDataFolder = AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        public bool Save(Config config)
        {
            // An empty DBFolder skips folder creation, and the file path is then used as it
            // stands.
            if (!string.IsNullOrEmpty(DBFolder) && !Directory.Exists(DBFolder))
            {
                Directory.CreateDirectory(DBFolder);
            }

            var s = new XmlSerializer(typeof(Config));
            // FileMode.Create truncates any existing file, so each save rewrites the whole file.
            using (FileStream fs = new FileStream(StoragePath, FileMode.Create))
            {
                Config o = config;
                s.Serialize(fs, o);
            }
            return true;
        }

        public Config Load()
        {
            if (!File.Exists(StoragePath))
            {
                var dummy = new DummyStorageAdapter();
                return dummy.Load();
            }

            var s = new XmlSerializer(typeof(Config));
            using (FileStream fs = new FileStream(StoragePath, FileMode.Open, FileAccess.Read))
            {
                var ret = new Config();
                ret = s.Deserialize(fs) as Config;
                // A stored major version of 0 is treated as unusable, and the defaults are
                // returned instead.
                if (ret.Version.MajorVersion == 0)
                {
                    var dummy = new DummyStorageAdapter();
                    return dummy.Load();
                }
                return ret;
            }
        }

        /// <summary>
        /// Each Get call reads and deserializes the settings file again; none of them reuses a
        /// Config loaded earlier.
        /// </summary>
        public MediaList GetMediaList()
        {
            var config = this.Load();
            return new MediaList(config.MediaList.Select(o => new MediaInfo(o)));
        }

        public PresetList GetPresetList()
        {
            var config = this.Load();
            return new PresetList(config.PresetList.Select(o => new PresetInfo(o)));
        }

        public FrameList GetFrameList()
        {
            var config = this.Load();
            return new FrameList(config.FrameList.Select(o => new FrameInfo(o)));
        }

        public CategoryList GetCategoryList()
        {
            var config = this.Load();
            return new CategoryList(config.CategoryList.Select(o => new CategoryInfo(o)));
        }

        public SystemSettingInfo GetSystemSettings()
        {
            var config = this.Load();
            return new SystemSettingInfo(config.SystemSettings);
        }

        public LayoutList GetLayoutList()
        {
            var config = this.Load();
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
        /// Rooted paths are returned unchanged. Relative ones are joined to ProgramDataFolder when
        /// embedded and to UserDataFolder otherwise; for example, "frame/abc/Gold.maml" that is not
        /// embedded becomes UserDataFolder joined with that path.
        /// </summary>
        private string SelectFilePath(string filepath, bool isEmbeded)
        {
            if(Path.IsPathRooted(filepath))
            {
                return filepath;
            }

            string folder = isEmbeded ? ProgramDataFolder : UserDataFolder;
            string ret = Path.Combine(folder, filepath);
            if (!File.Exists(ret))
            {
                // Only embedded files fall back to the base directory, and that result is not
                // checked; a missing non-embedded file still returns the user data path.
                if (isEmbeded)
                {
                    folder = AppDomain.CurrentDomain.BaseDirectory;
                    ret = Path.Combine(folder, filepath);
                }
            }

            return ret;
        }
    }
}
