// SKELETON
namespace ZenreVex.DataModel
{
    public class WinGraphOptions { }
}
