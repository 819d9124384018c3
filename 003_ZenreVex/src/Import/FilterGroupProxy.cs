// SKELETON
namespace ZenreVex.Import
{
    public class FilterGroupProxy { }
}
