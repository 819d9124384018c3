// SKELETON
namespace ZenreVex.Model
{
    public class FilterGroupsIdRepository { }
}
