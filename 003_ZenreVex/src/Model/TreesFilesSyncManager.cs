// SKELETON
namespace ZenreVex.Model
{
    public class TreesFilesSyncManager<T> { }
}
