// SKELETON
namespace ZenreVex.Model
{
    public class MultiEntityRootFolder<T> { }
}
