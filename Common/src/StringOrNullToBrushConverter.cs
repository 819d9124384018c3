using System;
using System.Globalization;
using System.Windows.Media;

namespace Common
{
    /// <summary>
    /// A colour text such as "#2C2C2C" to its brush; null or blank text gives no brush.
    /// </summary>
    public class StringOrNullToBrushConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string color = value as string;
            return string.IsNullOrWhiteSpace(color) ? null : (Brush)new BrushConverter().ConvertFromString(color);
        }
    }
}
