using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A text box that opens no context menu, so a right click in a cell being edited reaches the
    /// cell's own menu.
    /// </summary>
    public class TextBoxNoMenu : TextBox
    {
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            e.Handled = true;
        }
    }
}
