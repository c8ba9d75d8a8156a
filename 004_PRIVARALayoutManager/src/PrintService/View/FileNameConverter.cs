/*
 * One-way binding converter that shows only the file name of a path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// Shows the file name of a path.
    /// </summary>
    public class FileNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a string becomes null, and GetFileName returns null for it;
            // "C:\photos\a.jpg" shows as "a.jpg".
            return Path.GetFileName(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
