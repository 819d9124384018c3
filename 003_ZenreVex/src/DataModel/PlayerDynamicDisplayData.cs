// SKELETON
namespace ZenreVex.DataModel
{
    public class PlayerDynamicDisplayData
    {
        public Poker.NicknameRoom Player;
        public bool IsFolded;
    }
}
