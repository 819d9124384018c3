using System.Windows.Controls;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The description of display options, as the tooltip of a cell's display options marker
    /// shows it.
    /// </summary>
    public class DisplayOptionsDescriptionView : ContentControl
    {
        public DisplayOptionsDescriptionView(DisplayOptionsViewModel displayOptions)
        {
            Content = displayOptions.GetModel().GetDescriptionView();
        }
    }
}
