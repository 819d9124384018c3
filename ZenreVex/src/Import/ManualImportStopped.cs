using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Import
{
    /// <summary>
    /// Raised when the user's manual import stops; the payload is null.
    /// </summary>
    public class ManualImportStopped : CompositePresentationEvent<object>
    {
    }
}
