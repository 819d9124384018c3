namespace ZenreVex.Common
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SwitchProfileGametypeDialogView.xaml
    /// </summary>
    public partial class SwitchProfileGametypeDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchProfileGametypeDialogView"/> class.
        /// </summary>
        public SwitchProfileGametypeDialogView()
        {
            // Loads the markup: the HUD profiles and the game types, each a button that takes it.
            InitializeComponent();
        }
    }
}
