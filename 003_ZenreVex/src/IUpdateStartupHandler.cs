// SKELETON
namespace ZenreVex
{
    public interface IUpdateStartupHandler { }
}
