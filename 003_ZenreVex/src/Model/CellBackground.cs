// SKELETON
namespace ZenreVex.Model
{
    public class CellBackground { }
}
