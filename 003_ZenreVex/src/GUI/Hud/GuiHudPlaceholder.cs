// SKELETON: replace with the types the files importing this namespace use, or mend the using line
namespace ZenreVex.GUI.Hud
{
    public static class GuiHudPlaceholder { }
}
