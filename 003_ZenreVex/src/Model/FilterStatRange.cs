// SKELETON
namespace ZenreVex.Model
{
    public class FilterStatRange { }
}
