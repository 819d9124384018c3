// SKELETON
namespace ZenreVex.Hud
{
    public class HandSources { }
}
