/*
 * Code-behind that refocuses the group-name box whenever its text changes and selects all of its
 * text.
 */
using System.Windows;

namespace ZenreVex.PopupHudEditor
{
    using System.Windows.Controls;


    public partial class NotesContainerView : UserControl
    {
        public NotesContainerView()
        {
            InitializeComponent();
        }

        private void tbGroupName_TextChanged(object sender, RoutedEventArgs e)
        {
            tbGroupName.Focus();

            // An empty box is focused but nothing is selected, and Length - 1 below would be -1.
            if (string.IsNullOrEmpty(tbGroupName.Text))
                return;
            tbGroupName.CaretIndex = tbGroupName.Text.Length - 1;

            tbGroupName.Select(0, tbGroupName.Text.Length);
        }
    }
}
