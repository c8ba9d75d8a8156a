/*
 * Holds the application's settings, loaded and saved through a storage adapter, and edits the
 * frame, category and layout lists inside them. LoadSettings must run first, since Config stays
 * null until then and every other member reads it. SaveSettings writes the settings and then
 * regenerates one layout file per layout that has edited pieces. AddFrame copies an imported file
 * into a new folder, validates it, and only then adds it to the frame list. The cleanup methods
 * delete frame folders and layout files on disk that no entry in Config points to any more.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BaseLibrary.Common;
using PRIVARA.LayoutManager.Model.Storage;
using System.IO.Compression;
using System.Windows;
using PRIVARA.OrderController.Logging;

namespace PRIVARA.LayoutManager.Model
{
    internal class SetupModel : BindableBase
    {
        public IStorageAdapter StorageAdapter { get; set; }
        public Config Config { get; set; }

        /// <summary>
        /// Uses the XML adapter by default; the property can be swapped for another adapter before
        /// LoadSettings.
        /// </summary>
        public SetupModel()
        {
            StorageAdapter = new XmlStorageAdapter();
        }

        public bool LoadSettings()
        {
            // When no settings file exists, the XML adapter returns the DummyStorageAdapter's
            // defaults instead.
            Config = StorageAdapter.Load();
            return true;
        }

        public bool SaveSettings()
        {
            StorageAdapter.Save(Config);
            // Layout files are regenerated only when the adapter is not a DummyStorageAdapter.
            if(!(StorageAdapter is DummyStorageAdapter))
            {
                UpdateLayoutFiles();
            }
            return true;
        }

        public bool CleanupMamlFiles()
        {
            CleanupFrameFiles();
            CleanupLayoutFiles();

            return true;
        }

        /// <summary>
        /// Writes each layout as a file generated by LayoutCreator from its edited pieces, creating
        /// the layout folder if it does not exist.
        /// </summary>
        private void UpdateLayoutFiles()
        {
            var layoutList = Config.LayoutList;

            var layoutCreator = new LayoutCreator();

            var folderPath = StorageAdapter.UserDataFolder + "/layout";
            if(!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            foreach (var layout in layoutList)
            {
                // Layouts without edited pieces keep whatever file they already have.
                if (layout.EditedPieces == null)
                {
                    continue;
                }
                // Index 0 holds the column count and index 1 the row count; for example, pieces
                // {3, 2} give 3 columns and 2 rows.
                layoutCreator.Columns = layout.EditedPieces[0];
                layoutCreator.Rows = layout.EditedPieces[1];
                layoutCreator.IsJustification = layout.IsJustification;
                layoutCreator.Generate();

                // The adapter resolves the destination, so a rooted layout path is written as it
                // stands.
                var filepath = StorageAdapter.SelectLayoutFilePath(layout);
                XamlHelper.Save(filepath, layoutCreator.Layout);
            }
        }

        /// <summary>
        /// Only the direct subfolders of the frame folder are checked, and loose files there are
        /// left alone.
        /// </summary>
        private void CleanupFrameFiles()
        {
            Log.OutputLog(LogLevel.Debug, "CleanUp FrameFiles:");
            var folderPath = StorageAdapter.UserDataFolder + "/frame";
            if(!Directory.Exists(folderPath))
            {
                return;
            }

            // A folder is kept when it contains some frame's resolved file; Except compares the
            // path strings exactly, so they must match character for character.
            var holdDirNames = Config.FrameList.Select(o => Path.GetDirectoryName(StorageAdapter.SelectFrameFilePath(o)));
            var allDirNames = Directory.EnumerateDirectories(folderPath).Select(o => Path.GetFullPath(o));
            var remDirs = allDirNames.Except(holdDirNames);
            foreach(var remDir in remDirs)
            {
                Log.OutputLog(LogLevel.Debug, "Remove Frame Directory: {0}", remDir);
                try
                {
                    Directory.Delete(remDir, true);
                }
                catch(Exception ex)
                {
                    Log.OutputLog(LogLevel.Error, "Failed to remove frame directory. Frame Directory: {0}", remDir);
                    Log.OutputLog(LogLevel.Error, ex);
                }
            }
        }

        private void CleanupLayoutFiles()
        {
            Log.OutputLog(LogLevel.Debug, "CleanUp LayoutFiles:");
            var folderPath = StorageAdapter.UserDataFolder + "/layout";
            if(!Directory.Exists(folderPath))
            {
                return;
            }

            // Files are compared as full paths, so every .maml file anywhere under the layout
            // folder that no layout resolves to is deleted.
            var holdFilePaths = Config.LayoutList.Select(o => Path.GetFullPath(StorageAdapter.SelectLayoutFilePath(o)));
            var allFilePaths = Directory.EnumerateFiles(folderPath, "*.maml", SearchOption.AllDirectories).Select(o => Path.GetFullPath(o));
            var remFilePaths = allFilePaths.Except(holdFilePaths);
            foreach(var remFile in remFilePaths)
            {
                Log.OutputLog(LogLevel.Debug, "Remove Layout: {0}", remFile);
                try
                {
                    File.Delete(remFile);
                }
                catch(Exception ex)
                {
                    Log.OutputLog(LogLevel.Error, "Failed to remove layout file. Layout: {0}", remFile);
                    Log.OutputLog(LogLevel.Error, ex);
                }
            }
        }

        public bool IsUsedCategory(CategoryInfo category)
        {
            return Config.FrameList.Any(o => o.Categories.Any(p => p == category.CategoryId));
        }

        public void RemoveCategory(CategoryInfo category)
        {
            Log.OutputLog(LogLevel.Debug, "RemoveCategory: {0}", category.Name);
            foreach (var frame in Config.FrameList)
            {
                if (frame.Categories.Any(o => o == category.CategoryId))
                {
                    Log.OutputLog(LogLevel.Debug, "category({0}) is used by frame({1})", category.Name, frame.Name);
                    // The matches are copied into a list first, because removing items from
                    // Categories while enumerating it would throw.
                    var rem = frame.Categories.Where(o => o == category.CategoryId).ToList();
                    rem.ForEach(i => frame.Categories.Remove(i));
                }
            }
            // The category is removed from the list only after every frame has been unlinked from
            // it.
            Config.CategoryList.Remove(category);
        }

        public bool CanAddFrame(FrameInfo frame)
        {
            return true;
        }

        /// <summary>
        /// The extension is lowercased, so ".PNG" also takes the PNG branch. Example: "Gold.png"
        /// gets the path frame/&lt;guid&gt;/Gold.maml; the PNG is copied into that GUID folder, and
        /// FrameCreator is run on the copy.
        /// </summary>
        public void AddFrame(string originalPath)
        {
            var ext = Path.GetExtension(originalPath).ToLower();
            var newI = CreateFrameInfo(originalPath);
            var newPath = this.StorageAdapter.SelectFrameFilePath(newI);
            var newFolder = Path.GetDirectoryName(newPath);
            var filename = Path.GetFileName(originalPath);
            var newFilePath = Path.Combine(newFolder, filename);
            try
            {
                switch (ext)
                {
                    case ".png":
                        Directory.CreateDirectory(newFolder);
                        File.Copy(originalPath, newFilePath);
                        var fc = new FrameCreator();
                        fc.SourcePath = newFilePath;
                        fc.Generate();
                        fc.Save();
                        break;
                    case ".maml":
                        Directory.CreateDirectory(newFolder);
                        // A .maml file can name a reference folder relative to its own location;
                        // that folder is copied recursively next to the new copy.
                        var refpath = XamlHelper.GetReferencePath(originalPath);
                        if (!string.IsNullOrEmpty(refpath))
                        {
                            var sourceFolder = Path.GetDirectoryName(originalPath);
                            var srcPath = Path.Combine(sourceFolder, refpath);
                            var dstPath = Path.Combine(newFolder, refpath);
                            DirectoryCopy(srcPath, dstPath, true);
                        }
                        File.Copy(originalPath, newFilePath);
                        break;
                    case ".zaml":
                        // The archive is extracted straight into the new folder, so it must
                        // contain <name>.maml at its root to pass validation.
                        ZipFile.ExtractToDirectory(originalPath, newFolder);
                        break;
                    // Other extensions copy nothing before validation.
                    default:
                        break;
                }

                var ret = XamlHelper.ValidateXaml(newPath);
                if (!ret)
                {
                    MessageBox.Show(Properties.Resources.Str_Guide_Error, 
                                    Properties.Resources.Str_Msg_Confirm, 
                                    MessageBoxButton.OK, 
                                    MessageBoxImage.Error);
                    // The throw sends the error to the catch below, which deletes the
                    // half-imported folder.
                    throw new Exception("Failed to import frame.");
                }

                Config.FrameList.Add(newI);
            }
            catch(Exception e)
            {
                Log.OutputLog(LogLevel.Error, e);
                if (Directory.Exists(newFolder))
                {
                    Directory.Delete(newFolder, true);
                }
            }
        }
        
        private FrameInfo CreateFrameInfo(string originalPath)
        {
            var filename = System.IO.Path.GetFileNameWithoutExtension(originalPath);
            // A new GUID per import keeps repeated imports of the same file name in separate
            // folders.
            var guid = Guid.NewGuid();
            var newPath = string.Format("frame/{0}/{1}.maml", guid, filename);
            var newI = new FrameInfo()
            {
                Path = newPath,
                Name = filename,
            };

            return newI;
        }

        public void RemoveFrame(FrameInfo frame)
        {
            // The whole folder that holds the frame file is removed, not just the file.
            var filename = StorageAdapter.SelectFrameFilePath(frame);
            var folder = Path.GetDirectoryName(filename);
            
            try
            {
                // The folder is deleted first; if that throws, the frame stays in the list. A
                // folder that is already gone only drops the entry.
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
                Config.FrameList.Remove(frame);
            }
            catch(Exception ex)
            {
                Log.OutputLog(LogLevel.Error, ex);
                return;
            }
        }

        /// <summary>
        /// Copies every file without overwriting, so CopyTo throws if the target already exists;
        /// with copySubDirs it recurses into each subfolder.
        /// </summary>
        private static void DirectoryCopy(string sourceDir, string destDir, bool copySubDirs)
        {
            var dir = new DirectoryInfo(sourceDir);
            var dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does noet exist or could not be found:" + sourceDir);
            }

            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            var files = dir.GetFiles();
            foreach (var file in files)
            {
                string newName = Path.Combine(destDir, file.Name);
                file.CopyTo(newName, false);
            }

            if (copySubDirs)
            {
                foreach (var subdir in dirs)
                {
                    string newDir = Path.Combine(destDir, subdir.Name);
                    DirectoryCopy(subdir.FullName, newDir, copySubDirs);
                }
            }
        }
    }
}
