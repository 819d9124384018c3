using Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item that can clone itself with its stats cloned as a mass-clone dialog result
    /// says.
    /// </summary>
    public interface IMassCloneable
    {
        ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper);
    }
}
