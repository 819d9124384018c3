/*
 * WPF code-behind where a button click opens or closes the import submenu.
 */
using System.Windows;

namespace ZenreVex.Import
{
    public partial class ImportView
    {
        public ImportView()
        {
            InitializeComponent();
        }

        private void NotFirstImportButtonStyleButton_Click(object sender, RoutedEventArgs e)
        {
            // Inverting the current state lets repeated clicks alternate between open and closed.
            ImportMenuItem.IsSubmenuOpen = !ImportMenuItem.IsSubmenuOpen;
        }
    }
}
