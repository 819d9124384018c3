namespace ZenreVex.Import
{
    /// <summary>
    /// The worker of the auto-import. ImportModule registers it; nothing calls it yet.
    /// </summary>
    public class AutoImportWorker
    {
    }
}
