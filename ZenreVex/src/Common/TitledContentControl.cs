/*
 * Content control with one added Title string dependency property defaulting to null, which lets
 * markup attach a heading to any content it wraps.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class TitledContentControl : ContentControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string),
            typeof(TitledContentControl), new PropertyMetadata(null));

        public string Title
        {
            set { SetValue(TitleProperty, value); }
            get { return (string) GetValue(TitleProperty); }
        }
    }
}
