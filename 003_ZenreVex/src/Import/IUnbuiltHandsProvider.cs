// SKELETON
namespace ZenreVex.Import
{
    public interface IUnbuiltHandsProvider { }
}
