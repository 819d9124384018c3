using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    public interface IPlayersProvider
    {
        /// <summary>
        /// An IEnumerable, which may be lazy; callers needing it twice should materialise it once.
        /// </summary>
        IEnumerable<NicknameRoom> GetPlayers();
    }
}
