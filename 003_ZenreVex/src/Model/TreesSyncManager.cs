// SKELETON
namespace ZenreVex.Model
{
    public class TreesSyncManager<T> { }
}
