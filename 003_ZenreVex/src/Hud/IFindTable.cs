// SKELETON
namespace ZenreVex.Hud
{
    public interface IFindTable { }
}
