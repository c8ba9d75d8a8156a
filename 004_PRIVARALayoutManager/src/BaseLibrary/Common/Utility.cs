using System;
using System.IO;
using System.Linq;

namespace BaseLibrary.Common
{
    public static class Utility
    {
        /// <summary>
        /// Tells whether the drive that holds the path is of one of the given types. A path on no
        /// drive letter, such as a network share, is of none.
        /// </summary>
        public static bool CheckDriveType(string path, params DriveType[] types)
        {
            return DriveInfo.GetDrives()
                .Any(d => path.StartsWith(d.Name, StringComparison.OrdinalIgnoreCase) && types.Contains(d.DriveType));
        }
    }
}
