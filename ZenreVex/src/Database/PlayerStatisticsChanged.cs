using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    /// <summary>
    /// Raised with the hands data of a player whose statistics changed.
    /// </summary>
    public class PlayerStatisticsChanged : CompositePresentationEvent<PlayerHandsData>
    {
    }
}
