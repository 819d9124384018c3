/*
 * Code-behind of a popup window whose description can be shown or hidden. Each button sets the
 * IsDescriptionVisible dependency property, saves the choice to the stats-popup config so it
 * persists, and pins the window.
 */
using System.Windows;
using ZenreVex.Common;
using ZenreVex.Config;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for PopupWithDescriptionWindow.xaml
    /// </summary>
    public partial class PopupWithDescriptionWindow : Window
    {
        /// <summary>
        /// The default of true shows the description until a value is set.
        /// </summary>
        public static readonly DependencyProperty IsDescriptionVisibleProperty =
            DependencyProperty.Register("IsDescriptionVisible", typeof (bool), typeof (PopupWithDescriptionWindow),
                new PropertyMetadata(true));

        public PopupWithDescriptionWindow()
        {
            InitializeComponent();
        }

        public bool IsDescriptionVisible
        {
            get { return (bool) GetValue(IsDescriptionVisibleProperty); }
            set { SetValue(IsDescriptionVisibleProperty, value); }
        }

        private void ButtonShowDescription_Click(object sender, RoutedEventArgs e)
        {
            IsDescriptionVisible = true;

            ConfigPopupsOnStats.I.IsDescriptionVisible = true;
            ConfigPopupsOnStats.I.Save();

            // Both buttons pin the window, so it is pinned after either toggle.
            PinableWindowHelper.SetIsPinned(this, true);
        }

        private void ButtonHideDescription_Click(object sender, RoutedEventArgs e)
        {
            IsDescriptionVisible = false;

            ConfigPopupsOnStats.I.IsDescriptionVisible = false;
            ConfigPopupsOnStats.I.Save();

            PinableWindowHelper.SetIsPinned(this, true);
        }
    }
}
