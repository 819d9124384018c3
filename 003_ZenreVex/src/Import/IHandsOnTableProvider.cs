// SKELETON
namespace ZenreVex.Import
{
    public interface IHandsOnTableProvider { }
}
