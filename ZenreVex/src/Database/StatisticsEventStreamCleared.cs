using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    /// <summary>
    /// Raised when the statistics of all players are cleared; the payload is null.
    /// </summary>
    public class StatisticsEventStreamCleared : CompositePresentationEvent<object>
    {
    }
}
