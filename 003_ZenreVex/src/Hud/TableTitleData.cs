// SKELETON
namespace ZenreVex.Hud
{
    public class TableTitleData { }
}
