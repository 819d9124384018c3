using System.Windows.Controls;

namespace ZenreVex.Config
{
    /// <summary>
    /// Логика взаимодействия для ConfigNotesView.xaml
    /// </summary>
    public partial class ConfigNotesView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout. It must run before any named element is used.
        /// </summary>
        public ConfigNotesView()
        {
            InitializeComponent();
        }
    }
}
