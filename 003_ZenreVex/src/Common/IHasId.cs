// SKELETON
namespace ZenreVex.Common
{
    public interface IHasId { }
}
