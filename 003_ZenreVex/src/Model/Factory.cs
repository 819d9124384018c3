// SKELETON
namespace ZenreVex.Model
{
    public class Factory<T> { }
}
