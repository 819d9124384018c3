// SKELETON
namespace ZenreVex.Database
{
    public class PlayersRepository { }
}
