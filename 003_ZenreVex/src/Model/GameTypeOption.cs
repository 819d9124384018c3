using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// A kind of game that the user keeps statistics for apart from the others.
    /// </summary>
    public class GameTypeOption
    {
        public int Id;
        public GameType GameType;
        public int HudProfileId;
        public int PopupProfileId;
    }
}
