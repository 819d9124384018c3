/*
 * Multi-binding converter that builds the popup visuals for a statistics view. values[0] must be
 * StatisticsViewData and values[1] a StatisticsViewContext, or it returns null; a context with no
 * popup profile gives a message text instead. The conversion runs one way only, since ConvertBack
 * throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public class StatisticsViewDataConveter : IMultiValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            StatisticsViewData data = values[0] as StatisticsViewData;

            StatisticsViewContext context = values[1] as StatisticsViewContext;

            if (data == null)
            {
                return null;
            }
            if (context == null)
            {
                return null;
            }
            if (context.PopupProfile == null)
            {
                return "No Popup Profile";
            }
            // The logical popup model is built from the data, the context and the profile, then
            // ManualTreeHelper turns it into the element returned to the binding.
            MainPopupLogical mainPopupLogical = new MainPopupLogical(data, context, context.PopupProfile);
            return ManualTreeHelper.BuildVisualTree(null, mainPopupLogical, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
