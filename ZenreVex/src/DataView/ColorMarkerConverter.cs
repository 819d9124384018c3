using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Shows a colour marker, whose members are fields that bindings can't read: its colour where
    /// a brush is bound, its description elsewhere.
    /// </summary>
    public class ColorMarkerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var marker = value as ColorMarker;
            if (marker == null)
                return null;
            return targetType == typeof(Brush) ? marker.Color.ToBrush() : marker.Description;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
