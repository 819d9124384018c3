// SKELETON
namespace ZenreVex.Model
{
    public class Filter { }
}
