// SKELETON
namespace ZenreVex.Model
{
    public class FilterIdRepository { }
}
