// SKELETON
namespace ZenreVex.Common
{
    public interface IPlayersProvider { }
}
