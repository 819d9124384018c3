/*
 * Control without content that exposes two dependency properties, a Title string and a Range view
 * model, both null by default; it holds no logic and leaves their display to the template or style
 * applied to it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class TitledRangeView : Control
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title",
            typeof(string),
            typeof(TitledRangeView),
            new PropertyMetadata(null));

        /// <summary>
        /// Holds the view model object itself; only replacing the whole object counts as a change
        /// of this property, not changes made inside it.
        /// </summary>
        public static readonly DependencyProperty RangeProperty = DependencyProperty.Register("Range",
            typeof(RangeViewModel),
            typeof(TitledRangeView),
            new PropertyMetadata(null));

        public string Title
        {
            set { SetValue(TitleProperty, value); }
            get { return (string) GetValue(TitleProperty); }
        }

        public RangeViewModel Range
        {
            set { SetValue(RangeProperty, value); }
            get { return (RangeViewModel) GetValue(RangeProperty); }
        }
    }
}
