/*
 * One-way value converters for centering elements on a canvas. The single-value converter halves a
 * double, and the multi-value converter turns canvas and element sizes into a translation matrix
 * that centers the element.
 */
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;
using System;

namespace FenriDex.Common
{
	public class CanvasCenteringConverter :IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
									  System.Globalization.CultureInfo culture)
		{
			// Unboxing requires an actual double; any other type throws InvalidCastException.
			double v = (double)value;
			return (v / 2);
		}

		public object ConvertBack(object value, Type targetType, object parameter,
									  System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public class CanvasCenteringMultiConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Binding order is canvas width, canvas height, element width, element height.
			double canvasWidth = (double)values[0];
			double canvasHeight = (double)values[1];
			double elementWidth = (double)values[2];
			double elementHeight = (double)values[3];

			// A canvas of 400 by 300 and an element of 100 by 50 give an offset of (150, 125); an
			// element larger than the canvas gets a negative offset.
			TranslateTransform translate = new TranslateTransform((canvasWidth - elementWidth) / 2.0, (canvasHeight - elementHeight) / 2.0);
			// The result is a Matrix taken from the transform, not the transform object.
			return translate.Value;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
