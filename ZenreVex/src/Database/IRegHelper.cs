using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Tells regulars from the other players.
    /// </summary>
    public interface IRegHelper
    {
        bool IsReg(string nickname, Rooms room, GameTypeOption gameTypeOption);
    }
}
