// SKELETON
namespace ZenreVex.Model
{
    public interface IFilterContainer { }
}
