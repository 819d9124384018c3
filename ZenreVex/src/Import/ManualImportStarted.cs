using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Import
{
    /// <summary>
    /// Raised when the user's manual import starts; the payload is null.
    /// </summary>
    public class ManualImportStarted : CompositePresentationEvent<object>
    {
    }
}
