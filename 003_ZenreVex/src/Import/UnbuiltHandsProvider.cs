// SKELETON
namespace ZenreVex.Import
{
    public class UnbuiltHandsProvider { }
}
