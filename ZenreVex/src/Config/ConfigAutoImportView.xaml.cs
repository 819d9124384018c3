using System.Windows.Controls;

namespace ZenreVex.Config
{
    /// <summary>
    /// Логика взаимодействия для ConfigAutoImportView.xaml
    /// </summary>
    public partial class ConfigAutoImportView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML layout.
        /// </summary>
        public ConfigAutoImportView()
        {
            InitializeComponent();
        }
    }
}
