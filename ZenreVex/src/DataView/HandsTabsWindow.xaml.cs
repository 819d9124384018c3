using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for HandsTabsWindow.xaml
    /// </summary>
    public partial class HandsTabsWindow
    {
        public HandsTabsWindow()
        {
            InitializeComponent();
        }
    }
}
