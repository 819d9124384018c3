// SKELETON
namespace ZenreVex.Import
{
    public interface ILastHandsProvider { }
}
