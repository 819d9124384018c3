using System.Collections.Generic;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    /// <summary>
    /// A player's latest hands, newest first.
    /// </summary>
    public interface ILastHandsProvider
    {
        List<Hand> GetLastHands(NicknameRoom player, int count);

        /// <summary>
        /// Only the hands in which the player's cards are known.
        /// </summary>
        List<Hand> GetLastHandsKnownCards(NicknameRoom player, int count);
    }
}
