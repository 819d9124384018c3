// SKELETON
namespace ZenreVex.Common.SearchDialog
{
    public interface ISearchBoxObserver { }
}
