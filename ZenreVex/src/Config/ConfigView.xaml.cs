using System.Windows.Controls;

namespace ZenreVex.Config
{
    /// <summary>
    /// The settings pages, one tab each, over a ConfigViewModel.
    /// </summary>
    public partial class ConfigView : UserControl
    {
        public ConfigView()
        {
            InitializeComponent();
        }
    }
}
