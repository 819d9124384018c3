// SKELETON
namespace ZenreVex.Import
{
    public class FilterCheckProxy { }
}
