using System;
using System.Globalization;
using System.Windows.Data;

namespace PRIVARA.LayoutManager.PrintService.View
{
    /// <summary>
    /// For a list's SelectedItem bound to a view model whose setter needs an item: a selection
    /// that the list clears by itself (its items are replaced, or the page is left) is not written
    /// back, so only a chosen item reaches the view model.
    /// </summary>
    public class KeepSelectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ?? Binding.DoNothing;
        }
    }
}
