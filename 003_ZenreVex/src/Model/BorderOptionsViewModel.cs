// SKELETON
namespace ZenreVex.Model
{
    public class BorderOptionsViewModel { }
}
