using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    /// <summary>
    /// Raised when the players list is to be filtered and sorted anew; the payload is not read.
    /// </summary>
    public class PlayersListSortingByRequired : CompositePresentationEvent<int>
    {
    }
}
