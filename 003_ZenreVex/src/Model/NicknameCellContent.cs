// SKELETON
namespace ZenreVex.Model
{
    public class NicknameCellContent { }
}
