// SKELETON
namespace ZenreVex.Hud
{
    public class HudManager
    {
        public static bool IsPopupsDisabled;
    }
}
