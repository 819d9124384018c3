// SKELETON
namespace ZenreVex.Hud
{
    public class HandFromMessageManager { }
}
