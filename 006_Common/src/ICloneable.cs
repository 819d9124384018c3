// SKELETON
namespace Common
{
    public interface ICloneable<T> { }
}
