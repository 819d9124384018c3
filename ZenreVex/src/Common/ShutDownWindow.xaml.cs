namespace ZenreVex.Common
{
    /// <summary>
    /// Interaction logic for ShutDownWindow.xaml
    /// </summary>
    public partial class ShutDownWindow
    {
        /// <summary>
        /// Builds the window from its XAML markup.
        /// </summary>
        public ShutDownWindow()
        {
            InitializeComponent();
        }
    }
}
