/*
 * Builds one DPOF order as a folder tree under a root folder. The constructor checks its
 * arguments, picks a seven-digit order number and creates a working folder named p plus that
 * number, with an image subfolder. AddImage places each image under IMAGE and appends its job to
 * JobList. Write then prints the header and jobs to MISC/AUTPRINT.MRK and renames the folder to o
 * plus the number. After a successful Write, _isWritten makes every later AddImage or Write throw,
 * so the order must be complete before it is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PRIVARA.OrderController.Logging;

namespace DpofLibrary
{
    /// <summary>
    /// Represent DPOF Data Structure.
    /// There are Many vender dependent parameter.
    /// Therefore this class shoud be inherited on each vender.
    /// </summary>
    public class DpofWriter
    {
        /// <summary>
        /// Seven-digit order number used in both folder names; either passed in or found by
        /// CheckAvailableOrderNo.
        /// </summary>
        public int OrderID { get; protected set; }
        public string FolderPath { get; protected set; }
        /// <summary>
        /// Working folder used while the order is built, e.g. OrderID 42 gives p0000042 under
        /// FolderPath.
        /// </summary>
        public string MakeFolderPath
        {
            get
            {
                if (String.IsNullOrEmpty(FolderPath))
                {
                    return null;
                }

                return Path.Combine(FolderPath, 'p' + OrderID.ToString("D7"));
            }
        }


        /// <summary>
        /// Folder name after Write renames the working folder, e.g. OrderID 42 gives o0000042.
        /// </summary>
        public string OrderFolderPath
        {
            get
            {
                if (String.IsNullOrEmpty(FolderPath))
                {
                    return null;
                }

                return Path.Combine(FolderPath, 'o' + OrderID.ToString("D7"));
            }
        }

        public DpofHeaderSection Header { get; set; }
        public IList<DpofJobSection> JobList { get; protected set; }
        public string ImageRootDirectory { get; private set; }
        /// <summary>
        /// Set true only in MarkAsCreatedDirectory; ThrowIfWritten checks it.
        /// </summary>
        protected bool _isWritten;


        /// <summary>
        /// A null id means the next free number under path. A negative id, an empty path or a
        /// relative path throws before anything is created, and CreateDpofDirectory throws if the
        /// working folder already exists.
        /// </summary>
        public DpofWriter(string path, string imageRootPath, int? id = null)
        {
            if (id < 0 && id.HasValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (String.IsNullOrEmpty(path))
            {
                throw new ArgumentException();
            }

            if (!Path.IsPathRooted(path))
            {
                throw new ArgumentException();
            }

            // OrderID and FolderPath must be set before CreateDpofDirectory, because
            // MakeFolderPath is built from both.
            OrderID = id ?? CheckAvailableOrderNo(path);
            FolderPath = path;
            ImageRootDirectory = imageRootPath;
            JobList = new List<DpofJobSection>();
            CreateDpofDirectory();
        }

        /// <summary>
        /// Only eight-character names of any character plus seven digits count; the pattern is
        /// eight characters long, so it must span the whole name. The digit parts share one width,
        /// so string order equals number order, and the last plus one is returned, e.g. p0000041
        /// and o0000042 give 43. With no match TryParse fails and 0 is returned, and any exception,
        /// such as a missing folder, also gives 0.
        /// </summary>
        public int CheckAvailableOrderNo(string path)
        {
            int newNo = 0;
            try
            {
                var dirs = new DirectoryInfo(path);
                var sameNameDirectory = dirs.GetFileSystemInfos("????????")
                    .Where(o => o.Name.Count() == 8);

                var reg = new System.Text.RegularExpressions.Regex(".[0-9]{7}");
                var directories = sameNameDirectory
                    .Where(o => reg.IsMatch(o.Name))
                    .Select(o => o.Name.Substring(1))
                    .OrderBy(o => o);

                var lastNo = directories.LastOrDefault();
                bool result = int.TryParse(lastNo, out newNo);
                if (result)
                {
                    newNo++;
                }
            }
            catch
            {
                newNo = 0;
            }

            return newNo;
        }

        /// <summary>
        /// Throws once written. The job is appended to JobList before any file work, so it stays
        /// listed if the copy or move below throws. Returns the destination path, also for
        /// PlaceHolder, where no file is put there.
        /// </summary>
        public string AddImage(DpofJobSection newJob, AddImageType type = AddImageType.Copy)
        {
            ThrowIfWritten();

            bool usingImageRoot = !String.IsNullOrEmpty(ImageRootDirectory);
            string relativePath;
            if (usingImageRoot)
            {
                // Keeps the folder structure below the root, e.g. root C:\img\ and image
                // C:\img\a\b.jpg give a/b.jpg. MakeRelativeUri escapes characters such as spaces,
                // and UnescapeDataString restores them.
                var rootUri = new Uri(ImageRootDirectory);
                var imageUri = new Uri(newJob.OriginalImagePath);
                relativePath = Uri.UnescapeDataString(rootUri.MakeRelativeUri(imageUri).ToString());
            }
            else
            {
                // Only the file name is kept; a same-named image from another folder gets a
                // numbered name, so it doesn't replace the earlier one.
                relativePath = Path.GetFileName(newJob.OriginalImagePath);
                // Example: with a.jpg from another folder already listed, the name becomes
                // a_1.jpg, then a_2.jpg if that is taken too; re-adding the same original keeps
                // its name.
                for (int i = 1; JobList.Any(o => o.ImageSource == "../IMAGE/" + relativePath && o.OriginalImagePath != newJob.OriginalImagePath); i++)
                {
                    relativePath = Path.GetFileNameWithoutExtension(newJob.OriginalImagePath) + "_" + i + Path.GetExtension(newJob.OriginalImagePath);
                }
            }

            // DPOF paths use forward slashes whatever the machine's separator.
            newJob.ImageSource = "../IMAGE/" + relativePath;
            JobList.Add(newJob);

            string imageDir = Path.Combine(MakeFolderPath, "IMAGE");
            string addImagePath = Path.Combine(imageDir, relativePath);
            // Nested relative paths need their subfolders created before the file can be placed.
            var dirName = Path.GetDirectoryName(addImagePath);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            // File.Copy and File.Move throw if the target exists, so an earlier copy of the same
            // image is removed first.
            if (File.Exists(addImagePath))
            {
                Log.OutputLog(LogLevel.Verbose, "{0} is already exists. remove this image", new object[] { addImagePath });
                File.Delete(addImagePath);
            }

            switch (type)
            {
                case AddImageType.Copy:
                    File.Copy(newJob.OriginalImagePath, addImagePath);
                    break;

                case AddImageType.Move:
                    File.Move(newJob.OriginalImagePath, addImagePath);
                    break;

                case AddImageType.PlaceHolder:
                    // do nothing.
                    break;
            }

            return addImagePath;
        }

        /// <summary>
        /// Write .mrk file and rename directory name.
        /// </summary>
        public bool Write()
        {
            // Failures are logged and reported as false rather than thrown; only a call after a
            // successful Write throws.
            ThrowIfWritten();
            bool result = false;
            try
            {
                CreateAutoPrintFile();
                MarkAsCreatedDirectory();
                result = true;
            }
            catch (Exception ex)
            {
                Log.OutputLog(LogLevel.Warn, "Failed to DPOF write");
                Log.OutputLog(LogLevel.Warn, ex);
                _isWritten = false;
                result = false;
            }

            return result;
        }




        /// <summary>
        /// Refusing an existing folder keeps two writers with the same number from sharing one
        /// working folder.
        /// </summary>
        private void CreateDpofDirectory()
        {
            if (Directory.Exists(MakeFolderPath))
            {
                throw new Exception("Can't Create Directory: " + MakeFolderPath);
            }

            Directory.CreateDirectory(MakeFolderPath);

            var imageFolder = Path.Combine(MakeFolderPath, "Image");
            Directory.CreateDirectory(imageFolder);
        }

        private void CreateAutoPrintFile()
        {
            // Header must be set before Write; a null Header throws here and Write returns false.
            var miscDir = Path.Combine(MakeFolderPath, "MISC");
            Directory.CreateDirectory(miscDir);

            var autoPrintMrkPath = Path.Combine(miscDir, "AUTPRINT.MRK");
            // StreamWriter replaces any earlier file, and the using block closes it before the
            // folder is renamed.
            using (var writer = new StreamWriter(autoPrintMrkPath))
            {
                this.Header.Write(writer);
                foreach (var item in this.JobList)
                {
                    item.Write(writer);
                }
            }
        }

        private void MarkAsCreatedDirectory()
        {
            if (!Directory.Exists(MakeFolderPath))
            {
                throw new Exception("Not Exist Directory: " + MakeFolderPath);
            }

            try
            {
                // If the rename fails with an IOException, the contents are copied instead and the
                // p folder stays in place. The copy never overwrites, so files already in the o
                // folder make it throw, and Write catches that.
                Directory.Move(MakeFolderPath, OrderFolderPath);
            }
            catch (System.IO.IOException ex)
            {
                Log.OutputLog(LogLevel.Warn, "Failed to rename directory.");
                Log.OutputLog(LogLevel.Warn, ex);
                DirectoryCopy(MakeFolderPath, OrderFolderPath, true);
            }

            _isWritten = true;
        }

        protected void ThrowIfWritten()
        {
            if (_isWritten)
            {
                Log.OutputLog(LogLevel.Warn, "DPOF is Already Written.");
                throw new InvalidOperationException();
            }
        }




        /// <summary>
        /// Copies the files of one level without overwriting. When copySubDirs is true, it then
        /// repeats for each subfolder into a same-named folder under destDir.
        /// </summary>
        protected static void DirectoryCopy(string sourceDir, string destDir, bool copySubDirs)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(sourceDir);
            DirectoryInfo[] dirs = dirInfo.GetDirectories();

            if (!dirInfo.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does noet exist or could not be found:" + sourceDir);
            }

            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            FileInfo[] files = dirInfo.GetFiles();
            foreach (FileInfo file in files)
            {
                string tempPath = Path.Combine(destDir, file.Name);
                file.CopyTo(tempPath, false);
            }

            if (copySubDirs)
            {
                foreach (var subDir in dirs)
                {
                    string tempPath = Path.Combine(destDir, subDir.Name);
                    DirectoryCopy(subDir.FullName, tempPath, copySubDirs);
                }
            }
        }
    }
}
