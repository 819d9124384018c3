namespace ZenreVex.Common
{
    /// <summary>
    /// Dialogs that pick an existing multi entity or ask for a new name.
    /// </summary>
    public interface IMultiEntityDialogService
    {
        T ShowSearchDialog<T>() where T : MultiEntity;

        string ShowNewNameDialog<T>(string initialName);
    }
}
