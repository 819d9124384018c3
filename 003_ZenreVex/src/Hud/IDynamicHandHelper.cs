// SKELETON
namespace ZenreVex.Hud
{
    public interface IDynamicHandHelper { }
}
