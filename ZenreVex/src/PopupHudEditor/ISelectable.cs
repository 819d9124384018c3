using System;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item that tells when it is selected and unselected.
    /// </summary>
    public interface ISelectable<T>
    {
        event Action<T> Selected;

        event Action<T> Unselected;
    }
}
