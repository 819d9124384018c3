// SKELETON
namespace ZenreVex.Model
{
    public class Repository<T> { }
}
