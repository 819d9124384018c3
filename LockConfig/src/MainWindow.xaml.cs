using System.Windows;

namespace LockConfig
{
    /// <summary>
    /// The tool's window: the pack's ids, title and limits, and the lock button.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
