using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    /// <summary>
    /// Raised when players are added to the players repository; the payload is how many.
    /// </summary>
    public class PlayersAdded : CompositePresentationEvent<int>
    {
    }
}
