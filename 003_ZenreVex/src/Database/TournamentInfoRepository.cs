// SKELETON
namespace ZenreVex.Database
{
    public class TournamentInfoRepository { }
}
