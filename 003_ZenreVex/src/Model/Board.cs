// SKELETON
namespace ZenreVex.Model
{
    public class Board { }
}
