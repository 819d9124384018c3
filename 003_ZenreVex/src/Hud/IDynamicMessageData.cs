// SKELETON
namespace ZenreVex.Hud
{
    public interface IDynamicMessageData { }
}
