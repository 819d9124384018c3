using ZenreVex.Common;

namespace ZenreVex.Poker
{
    using Common;

    /// <summary>
    /// Pocket cards extentions class
    /// </summary>
    public class PocketCardsExtensions
    {
    }
}
