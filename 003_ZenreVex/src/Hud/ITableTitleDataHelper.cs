// SKELETON
namespace ZenreVex.Hud
{
    public interface ITableTitleDataHelper { }
}
