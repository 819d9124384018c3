using System.Windows.Input;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A view model that handles the keys pressed while its view has the keyboard; returns true
    /// when it handled the key.
    /// </summary>
    public interface IKeyboardScope
    {
        bool OnKeyPressed(KeyEventArgs e);
    }
}
