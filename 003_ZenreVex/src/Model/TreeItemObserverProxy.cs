// SKELETON
namespace ZenreVex.Model
{
    public class TreeItemObserverProxy { }
}
