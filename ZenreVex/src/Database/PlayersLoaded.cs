using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    /// <summary>
    /// Raised when the players and their base stats are loaded; the payload is null.
    /// </summary>
    public class PlayersLoaded : CompositePresentationEvent<object>
    {
    }
}
