// SKELETON
namespace HudBase.GlobalFilter
{
    public static class GlobalFilterApi { }
}
