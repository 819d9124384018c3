using System;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item that tells when it gets and loses the focus.
    /// </summary>
    public interface IFocusable<T>
    {
        bool IsFocused { get; set; }

        event Action<T> GotFocus;

        event Action<T> LostFocus;
    }
}
