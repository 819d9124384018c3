/*
 * Content control that adds a Title string dependency property, null by default, so a card can
 * carry a heading that is set or bound from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class TitledCard : ContentControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string),
            typeof(TitledCard),
            new PropertyMetadata(null));

        public string Title
        {
            set { SetValue(TitleProperty, value); }
            get { return (string) GetValue(TitleProperty); }
        }
    }
}
