// SKELETON
namespace ZenreVex.Model.DataAccess
{
    public static class DataAccessPlaceholder { }
}
