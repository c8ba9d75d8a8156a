/*
 * Extends the DPOF writer with a folder for working copies and with removal of orders. The
 * constructor lets the base build the p folder, then adds an Original folder inside its image
 * folder, where AddWorkingImage copies files before Write. Remove deletes an unwritten order's
 * working folder. The two static methods clean a whole root folder: one by creation time across
 * several prefixes, the other by deleting every p folder that was never renamed.
 */
using System;
using System.IO;
using PRIVARA.OrderController.Logging;
using System.Linq;

namespace DpofLibrary
{
    public class LMDpofWriter : DpofWriter
    {
        /// <summary>
        /// When set, AddWorkingImage keeps each path relative to this folder instead of the bare
        /// file name.
        /// </summary>
        public string WorkingImageRootDir{ get; set; }
        /// <summary>
        /// The base constructor has already created the working folder, and the WorkingImagePath
        /// initializer runs before it, so both are ready here.
        /// </summary>
        public LMDpofWriter(string path, string imageRootPath, int? id = null)
            : base(path, imageRootPath, id)
        {
            var imageFolder = Path.Combine(MakeFolderPath, "Image");
            var workingDir = Path.Combine(imageFolder, WorkingImagePath);
            Directory.CreateDirectory(workingDir);
        }

        private readonly string WorkingImagePath = "Original";

        /// <summary>
        /// Throws once written. An existing destination is never replaced: the first copy of a
        /// relative path wins, and later calls just return its path. With no root set, same-named
        /// files from different folders therefore share one copy.
        /// </summary>
        public string AddWorkingImage(string path)
        {
            ThrowIfWritten();

            bool usingImageRoot = !String.IsNullOrEmpty(WorkingImageRootDir);
            string relativePath;
            if (usingImageRoot)
            {
                var rootUri = new Uri(WorkingImageRootDir);
                var imageUri = new Uri(path);
                relativePath = Uri.UnescapeDataString(rootUri.MakeRelativeUri(imageUri).ToString());
            }
            else
            {
                relativePath = Path.GetFileName(path);
            }

            string imageDir = Path.Combine(MakeFolderPath, "Image");
            string workingDir = Path.Combine(imageDir, WorkingImagePath);
            string destPath = Path.Combine(workingDir, relativePath);
            var dirName = Path.GetDirectoryName(destPath);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            if (!File.Exists(destPath))
            {
                File.Copy(path, destPath);
                // Clears attributes such as read-only on the copy, so the recursive delete in
                // Remove is not blocked by it.
                File.SetAttributes(destPath, FileAttributes.Normal);
            }

            return destPath;
        }
        
        /// <summary>
        /// Remove this order.
        /// </summary>
        public bool Remove()
        {
            // Returns false when the order is already written, when the working folder is missing,
            // or when the delete fails and is logged.
            bool result = false;
            if (_isWritten)
            {
                Log.OutputLog(LogLevel.Warn, "DPOF is already written. this order shouldn't remove. ");
                return result;
            }

            if (Directory.Exists(MakeFolderPath))
            {
                try
                {
                    Directory.Delete(MakeFolderPath, true);
                    result = true;
                }
                catch (System.Exception ex)
                {
                    Log.OutputLog(LogLevel.Warn, "LMDpofWriter: Failed to remove Working Directory");
                    Log.OutputLog(LogLevel.Warn, ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Remove old order signed Marker file.
        /// </summary>
        /// <param name="path">Root Directory path</param>
        /// <param name="removeDate">If older than this data, this order shoud be removed.</param>
        public static void RemoveOldDirectorys(string path, DateTime removeDate)
        {
            // Matches eight-character names starting with p, o, q or e followed by seven digits.
            // Each folder is judged by its creation time, and a failed delete is logged without
            // stopping the rest; a missing root is logged by the outer catch.
            try
            {
                var dirs = new DirectoryInfo(path);
                var sameNameDirectory = dirs.GetFileSystemInfos("????????")
                    .Where(o => o.Name.Count() == 8);

                var reg = new System.Text.RegularExpressions.Regex("[poqe][0-9]{7}");  // o for order, p for print, e for export.
                var directories = sameNameDirectory
                    .Where(o => reg.IsMatch(o.Name));


                // delete directories created before removeDate
                foreach (var dir in directories)
                {
                    var creationDate = Directory.GetCreationTime(dir.FullName);
                    if (creationDate < removeDate)
                    {
                        try
                        {
                            Directory.Delete(dir.FullName, true);
                        }
                        catch (Exception ex)
                        {
                            Log.OutputLog(LogLevel.Warn, ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.OutputLog(LogLevel.Warn, "Failed to remove old order");
                Log.OutputLog(LogLevel.Warn, ex);
            }
        }

        /// <summary>
        /// Remove invalid order.
        /// every order have marker file when everything works fine.
        /// however when program cloed abnormaly, order don't have marker file.
        /// so, this method delete those folder. 
        /// </summary>
        /// <param name="path">Root Directory path</param>
        public static void RemoveInvalidDirectories(string path)
        {
            // Deletes every p folder under the root whatever its age, including one a writer in
            // this process is still building; each failure is logged and the loop goes on.
            try
            {
                var dirs = new DirectoryInfo(path);
                var sameNameDirectory = dirs.GetFileSystemInfos("????????")
                    .Where(o => o.Name.Count() == 8);

                var reg = new System.Text.RegularExpressions.Regex("[p][0-9]{7}");  // o for order, p for print, e for export.
                var directories = sameNameDirectory
                    .Where(o => reg.IsMatch(o.Name));

                foreach (var dir in directories)
                {
                    try
                    {
                        Directory.Delete(dir.FullName, true);
                    }
                    catch (Exception ex)
                    {
                        Log.OutputLog(LogLevel.Warn, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.OutputLog(LogLevel.Warn, "Failed to remove invalid order");
                Log.OutputLog(LogLevel.Warn, ex);
            }

        }
    }
}
