/*
 * Key pairing a player and room value with a game type id.
 */
namespace ZenreVex.Poker
{
    public struct PlayerGameTypeId
    {
        public NicknameRoom Player;
        public int GameTypeId;
    }
}
