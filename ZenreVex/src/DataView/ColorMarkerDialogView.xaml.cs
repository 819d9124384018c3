using System.ComponentModel;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Picks a player's colour marker; its DataContext is a ColorMarkerDialogViewModel, which
    /// saves the choice when the window closes.
    /// </summary>
    public partial class ColorMarkerDialogView
    {
        public ColorMarkerDialogView()
        {
            InitializeComponent();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            (DataContext as IParentWindowClosingObserver)?.OnParentWindowClosing();
        }
    }
}
