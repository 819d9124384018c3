// SKELETON
namespace ZenreVex.Model
{
    public class FactoryWithDialogs<T> { }
}
