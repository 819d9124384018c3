using Microsoft.Practices.Prism.Events;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
    /// <summary>
    /// Raised for every hand the auto-import has put into the database.
    /// </summary>
    public class HandAutoImported : CompositePresentationEvent<Hand>
    {
    }
}
