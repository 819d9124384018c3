// SKELETON
namespace ZenreVex.Database
{
    public class PlayersBaseStatsRepository { }
}
