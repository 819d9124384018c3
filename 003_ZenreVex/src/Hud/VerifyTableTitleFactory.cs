// SKELETON
namespace ZenreVex.Hud
{
    public static class VerifyTableTitleFactory { }
}
