// SKELETON
namespace ZenreVex.Common
{
    public interface IHasIsDefault { }
}
