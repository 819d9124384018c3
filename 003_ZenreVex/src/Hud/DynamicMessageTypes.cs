// SKELETON
namespace ZenreVex.Hud
{
    public class DynamicMessageTypes { }
}
