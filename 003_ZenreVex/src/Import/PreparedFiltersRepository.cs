// SKELETON
namespace ZenreVex.Import
{
    public class PreparedFiltersRepository { }
}
