// SKELETON
namespace HudBase
{
    public class HudProfileFactory { }
}
