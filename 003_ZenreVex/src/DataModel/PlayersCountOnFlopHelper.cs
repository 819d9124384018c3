// SKELETON
namespace ZenreVex.DataModel
{
    public static class PlayersCountOnFlopHelper { }
}
