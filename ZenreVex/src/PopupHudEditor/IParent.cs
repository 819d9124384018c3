using System.Collections.Generic;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item with child items.
    /// </summary>
    public interface IParent
    {
        IEnumerable<object> GetChildren();
    }
}
