using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using DpofLibrary;
using PRIVARA.LayoutManager.Model.Storage;
using PRIVARA.OrderController.Logging;

namespace PRIVARA.LayoutManager.Model
{
    /// <summary>
    /// One customer's order: the media, the copied photos, the frames and pages made from them,
    /// and the order folder they are written to.
    /// </summary>
    internal class ServiceModel
    {
        public IStorageAdapter StorageAdapter { get; private set; }

        public string MediaPath { get; private set; }

        /// <summary>
        /// Null until CreateDpofWriter succeeds.
        /// </summary>
        public LMDpofWriter DpofWriter { get; private set; }

        public ObservableCollection<FrameData> FrameDataList { get; private set; }

        public ObservableCollection<LayoutData> LayoutDataList { get; private set; }

        private List<SelectedPhotoInfo> selectedPhotoList = new List<SelectedPhotoInfo>();
        public IEnumerable<SelectedPhotoInfo> SelectedPhotoList
        {
            get { return selectedPhotoList; }
        }

        public ServiceModel()
        {
            StorageAdapter = new XmlStorageAdapter();
            FrameDataList = new ObservableCollection<FrameData>();
            LayoutDataList = new ObservableCollection<LayoutData>();
            // A new order starts without the previous customer's correction, frame and category.
            AppInstanceSettings.Instance.ClearSettings();
        }

        public MediaList GetMediaList()
        {
            return StorageAdapter.GetMediaList();
        }

        public PresetList GetPresetList()
        {
            return StorageAdapter.GetPresetList();
        }

        public FrameList GetFrameList()
        {
            return StorageAdapter.GetFrameList();
        }

        public CategoryList GetCategoryList()
        {
            return StorageAdapter.GetCategoryList();
        }

        public LayoutList GetLayoutList()
        {
            return StorageAdapter.GetLayoutList();
        }

        public SystemSettingInfo GetSystemSettingInfo()
        {
            return StorageAdapter.GetSystemSettings();
        }

        /// <summary>
        /// Only an existing folder is taken.
        /// </summary>
        public bool SetMediaPath(string path)
        {
            if (!Directory.Exists(path))
            {
                return false;
            }

            MediaPath = path;
            return true;
        }

        /// <summary>
        /// Clears out, under the order output folder, the working folders an abnormal end left and
        /// the orders older than OrderSaveDays, then opens a new working folder there. Photos are
        /// copied into it relative to the media path.
        /// </summary>
        public bool CreateDpofWriter()
        {
            try
            {
                var settings = GetSystemSettingInfo();
                var outputPath = settings.OrderOutputPath;

                LMDpofWriter.RemoveInvalidDirectories(outputPath);
                LMDpofWriter.RemoveOldDirectorys(outputPath, DateTime.Now.AddDays(-settings.OrderSaveDays));

                // The pages are added by file name only, so the writer has no image root.
                DpofWriter = new LMDpofWriter(outputPath, null)
                {
                    WorkingImageRootDir = MediaPath
                };
                return true;
            }
            catch (Exception ex)
            {
                Log.OutputLog(LogLevel.Error, "Failed to create the order folder.");
                Log.OutputLog(LogLevel.Error, ex);
                return false;
            }
        }

        public void ClearPhotoList()
        {
            selectedPhotoList.Clear();
        }

        /// <summary>
        /// Copies the photo into the order and records both paths. False when the copy fails.
        /// </summary>
        public bool SetPhoto(string path)
        {
            try
            {
                var workingPath = DpofWriter.AddWorkingImage(path);
                selectedPhotoList.Add(new SelectedPhotoInfo
                {
                    OriginalPath = path,
                    // The writer joins the relative part with '/', which GetFullPath turns into the
                    // separators of Uri.LocalPath, with which the pages compare this path.
                    WorkingPath = Path.GetFullPath(workingPath)
                });
                return true;
            }
            catch (Exception ex)
            {
                Log.OutputLog(LogLevel.Error, ex);
                return false;
            }
        }

        /// <summary>
        /// Drops the thumbnails before rendering, to free their memory. The pages share the frame
        /// objects of FrameDataList.
        /// </summary>
        public void CleanupAllThumbnails()
        {
            foreach (var frame in FrameDataList)
            {
                frame.Thumbnail = null;
            }
            foreach (var page in LayoutDataList)
            {
                page.Thumbnail = null;
            }
        }
    }
}
