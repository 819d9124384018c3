// SKELETON
namespace ZenreVex.Hud
{
    public interface IHeronameProvider { }
}
