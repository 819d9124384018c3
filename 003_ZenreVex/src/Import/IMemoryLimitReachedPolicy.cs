// SKELETON
namespace ZenreVex.Import
{
    public interface IMemoryLimitReachedPolicy { }
}
