using System.Windows;
using System.Windows.Controls;
using MaterialDalronexDesign;
using ZenreVex.Config;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for ConfigWindow.xaml
    /// </summary>
    public partial class ConfigWindow : MaterialWindow
    {        

        /// <summary>
        /// Chains to the constructor that takes a ConfigViewModel, passing null; that constructor
        /// must accept a null model.
        /// </summary>
        public ConfigWindow() : this((ConfigViewModel)null)
        {
        }    

        /// <summary>
        /// Shows the given settings, or freshly loaded ones when it is null.
        /// </summary>
        public ConfigWindow(ConfigViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel ?? new ConfigViewModel();
        }
    }
}
