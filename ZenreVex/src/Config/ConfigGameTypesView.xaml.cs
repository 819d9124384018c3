/*
 * Settings user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using Collections = System.Collections;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for ConfigGameTypesView.xaml
    /// </summary>
    public partial class ConfigGameTypesView : UserControl
    {
        public ConfigGameTypesView()
        {
            // Without this call the XAML elements are never created.
            InitializeComponent();
        }
    }
}
