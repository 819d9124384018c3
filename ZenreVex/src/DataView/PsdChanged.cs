using Microsoft.Practices.Prism.Events;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Raised when built statistics of a player change while shown data is kept up to date.
    /// </summary>
    public class PsdChanged : CompositePresentationEvent<PsdChangedEventArgs>
    {
    }
}
