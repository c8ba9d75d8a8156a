using System;
using System.IO;
using BaseLibrary.Common;

namespace PRIVARA.LayoutManager.Model
{
    /// <summary>
    /// A photo on the media. Directory, DateImageTaken and Path are the sort keys of the photo
    /// selection page.
    /// </summary>
    class Photo : BindableBase
    {
        public Photo(string path)
        {
            this.Path = path;
            this.Directory = System.IO.Path.GetDirectoryName(path);
        }

        public string Path { get; private set; }

        public string Directory { get; private set; }

        private DateTime? dateImageTaken;
        /// <summary>
        /// Read from the file on first use only, as reading it is slow on some media. A photo
        /// without a taken date gives the file's last write time.
        /// </summary>
        public DateTime DateImageTaken
        {
            get
            {
                if (dateImageTaken == null)
                {
                    dateImageTaken = ImageHelper.GetImageTakenDate(this.Path) ?? File.GetLastWriteTime(this.Path);
                }
                return dateImageTaken.Value;
            }
        }
    }
}
